namespace nsoftware.core
{

/// <summary>
/// A file an HTML message refers to (image, style sheet): its name as written, its content type.
/// </summary>
internal class ipm80dm : ipm80d5
{

	protected internal string ky = ipm80h4.km;

	protected internal string kz = ipm80h4.km;

	public string d()
	{
		return ky;
	}

	/// <summary>The content type given, or the one of the file's extension.</summary>
	public string e()
	{
		if (kz.Length > 0) return kz;
		string x = System.IO.Path.GetExtension(ky).ToLowerInvariant();
		return x == ".gif" || x == ".png" || x == ".bmp" ? "image/" + x.Substring(1) : x == ".jpg" || x == ".jpeg" ? "image/jpeg" : x == ".css" ? "text/css" : "application/octet-stream";
	}

}

}
