using System;

namespace nsoftware.core
{

/// <summary>
/// Message ids: a unique local part, and the domain of the sender (or of this host) after it.
/// </summary>
internal class ipm80r
{

	/// <summary>A new unique local part for a message id.</summary>
	public static string a(ipm80h4 engine)
	{
		return DateTime.UtcNow.ToString("yyyyMMddHHmmss") + "." + Guid.NewGuid().ToString("N").Substring(0, 16);
	}

	/// <summary>The id, with "@domain" of the sender's address added when it has no domain.</summary>
	public static string a(string id, string from)
	{
		if (id.IndexOf('@') >= 0) return id;
		string sender = ipm80dl.j(from);
		int at = sender.LastIndexOf('@');
		string domain = at < 0 ? "" : sender.Substring(at + 1).Split('>', ' ', ',', ';')[0];
		return id + "@" + (domain.Length > 0 ? domain : ipm80gg.a());
	}

}

}
