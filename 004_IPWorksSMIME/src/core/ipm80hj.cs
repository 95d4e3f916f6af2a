using System.Text.RegularExpressions;

namespace nsoftware.core
{

/// <summary>
/// Regular expressions.
/// </summary>
internal class ipm80hj
{

	/// <summary>The text with every match of the pattern replaced.</summary>
	public static string a(string text, string pattern, string replacement)
	{
		return Regex.Replace(text, pattern, replacement);
	}

}

}
