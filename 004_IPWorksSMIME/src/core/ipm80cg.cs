using System;
using System.Globalization;

namespace nsoftware.core
{

/// <summary>
/// Dates of mail and news headers (RFC 5322).
/// </summary>
internal class ipm80cg
{

	/// <summary>The current date and time as a header date.</summary>
	public static string a()
	{
		return Format(DateTimeOffset.Now);
	}

	/// <summary>A header date turned to local time; the text as is when it cannot be read.</summary>
	public static string a(string date)
	{
		string text = ipm80dl.j(date).Trim();
		int comment = text.IndexOf('(');
		if (comment > 0) text = text.Substring(0, comment).Trim();
		int comma = text.IndexOf(',');
		if (comma >= 0) text = text.Substring(comma + 1).Trim();
		string[] parts = text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length < 4) return date;
		string zone = parts.Length > 4 ? parts[4].ToUpperInvariant() : "+0000";
		int minutes;
		switch (zone)
		{
			case "UT": case "UTC": case "GMT": case "Z": minutes = 0; break;
			case "EDT": minutes = -240; break;
			case "EST": case "CDT": minutes = -300; break;
			case "CST": case "MDT": minutes = -360; break;
			case "MST": case "PDT": minutes = -420; break;
			case "PST": minutes = -480; break;
			default:
				int hhmm;
				if (zone.Length != 5 || !int.TryParse(zone.Substring(1), out hhmm)) return date;
				minutes = (hhmm / 100 * 60 + hhmm % 100) * (zone[0] == '-' ? -1 : 1);
				break;
		}
		string time = parts[3].Split(':').Length == 2 ? parts[3] + ":00" : parts[3];
		DateTime local;
		if (!DateTime.TryParseExact(parts[0] + " " + parts[1] + " " + parts[2] + " " + time, new string[] { "d MMM yyyy HH:mm:ss", "d MMM yy HH:mm:ss" },
			CultureInfo.InvariantCulture, DateTimeStyles.None, out local))
		{
			return date;
		}
		return Format(new DateTimeOffset(local, TimeSpan.FromMinutes(minutes)).ToLocalTime());
	}

	private static string Format(DateTimeOffset when)
	{
		TimeSpan offset = when.Offset;
		return when.ToString("ddd, dd MMM yyyy HH:mm:ss ", CultureInfo.InvariantCulture) + (offset < TimeSpan.Zero ? "-" : "+")
			+ Math.Abs(offset.Hours).ToString("00") + Math.Abs(offset.Minutes).ToString("00");
	}

}

}
