/*
 * Parses comma-separated address lists into name and address pairs and keeps them in lists of
 * ipm80er entries grouped by an integer value. The first static a runs list.c on each entry with
 * that value, walking from the end, then appends the entries parsed from oidStr. The second joins
 * the b() text of entries with that value using ", ". Each call to b on a parser reads the next
 * entry, after which a and c return its name and address: "Ann" <a@x>, b@y yields Ann with a@x,
 * then b@y with no name.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using nsoftware.core.j2cs;

namespace nsoftware.core
{
internal class ipm80in
{
  public static void a(j2cs.ipm80i list,String oidStr,int value)
  {
    for (int i = list.a() - 1; i >= 0; i--)
    {
      if (((ipm80er) list.d(i)).a() == value)
      {
        list.c(i);
      }
    }
    
    ipm80in st = new ipm80in(oidStr);
    while (st.b())
      list.Add(new ipm80er(st.a(),st.c(),"",value));
  }
  
  public static String a(j2cs.ipm80i oidList,int value)
  {
    j2cs.ipm80k result = new j2cs.ipm80k();
    for (int i = 0; i < oidList.a(); i++)
    {
      ipm80er oid = (ipm80er) oidList.b(i);
      if (oid.a() == value)
      {
        if (result.b() != 0)
          result.a(", ");
        result.a(oid.b());
      }
    }
    return result.a();
  }

  private char[] chars = null;
  private int state = 0;
  private int position = 0;
  private int length = 0;
  private String address = "";
  private String name = "";

  internal ipm80in(String text)
  {
    chars = text.ToCharArray();
    length = chars.Length;
  }
  
  public bool b()
  {
    if (position == length)
    {
      return false;
    }
    name = address = "";
    
    int start = position, end = position;
    bool quoted = false;
    
    while (position < length)
    {
      char c = chars[position++];
      
      // Whitespace is skipped before any state handling, so end never advances over it. Trailing
      // spaces are cut, while spaces between kept characters remain.
      if (char.IsWhiteSpace(c))
        continue;

      if (state == 0)  // Skip separators
      {
        if (c == ',')
          continue;
        start = position - 1;
        state = 1;
      }

      if (state == 1)  // Name or address
      {
        // '<' ends a name only after some text outside quotes; a bare "<a@x>" stays on the address
        // path, and its brackets are stripped when it ends.
        if (c == '<' && end > start && !quoted)
        {
          if (chars[start] == '"') start++;
          if (chars[end - 1] == '"') end--;
          name = new String(chars,start,end - start);
          start = position - 1;
          state = 2;
        }
        else if (!Char.IsWhiteSpace(c))
        {
          if (c == '"') quoted = !quoted;
          if (!quoted && c == ',')
          {
            if (chars[start] == '<') start++;
            if (chars[end - 1] == '>') end--;
            address = new String(chars,start,end - start);
            state = 0;
            return true;
          }
        }
        end = position;
      }
      else if (state == 2)  // Email address
      {
        if (!Char.IsWhiteSpace(c))
        {
          if (c == ',')
          {
            if (chars[start] == '<') start++;
            if (chars[end - 1] == '>') end--;
            address = new String(chars,start,end - start);
            state = 0;
            return true;
          }
        }
        end = position;
      }
    }
    
    if (start != end)
    {
      if (chars[start] == '<') start++;
      if (chars[end - 1] == '>') end--;
      address = new String(chars,start,end - start);
    }
    
    return (start != end);
  }

  public String c()
  {
    return address;
  }

  public String a()
  {
    return name;
  }
}
}
