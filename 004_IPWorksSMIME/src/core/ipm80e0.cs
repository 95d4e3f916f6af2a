/*
 * Splits a string on a delimiter: each call to a returns the next token, or "" once past the end,
 * and b returns all the text after the current token.
 */
using System;

namespace nsoftware.core
{
internal class ipm80e0
{
  private String text;
  private String delimiter;
  private int tokenStart = 0;
  private int tokenEnd = -1;
  
  internal ipm80e0(String source,String token)
  {
    text = (source != null) ? source : acw;
    delimiter = (token != null) ? token : acw;
  }
  
  internal String a()
  {
    // tokenEnd starts at -1, so the first token begins at index 0; each later token starts one
    // character past the previous end.
    tokenStart = tokenEnd + 1;
    if (tokenStart < text.Length)
    {
      tokenEnd = text.IndexOf(delimiter,tokenStart);
      if (tokenEnd == -1)
        tokenEnd = text.Length;
      return ipm80dl.a(text,tokenStart,tokenEnd);
    }
    return "";
  }
  
  internal String b()
  {
    if (tokenEnd + 1 < text.Length)
      return ipm80dl.a(text,tokenEnd + 1);
    return "";
  }

  public static String acw = "";
}
}
