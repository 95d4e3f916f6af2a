using nsoftware.core.j2cs;

namespace nsoftware.core
{

/// <summary>
/// A file attachment: a MIME part (base64, disposition attachment) whose data comes from a file or a stream;
/// its name (name and filename attributes) defaults to the file's name.
/// </summary>
internal class ipm80bo : ipm80ef
{

	private static readonly string[] encodings = { "7bit", "quoted-printable", "base64", "8bit", "binary", "x-uuencode" };

	private string file = ipm80h4.km;

	public ipm80bo()
	{
		a(2);
		h("attachment");
	}

	public ipm80bo(string file) : this(file, ipm80h4.km, null, ipm80h4.km)
	{
	}

	public ipm80bo(string name, string file) : this(file, name, null, ipm80h4.km)
	{
	}

	public ipm80bo(string name, ipm80g input) : this(ipm80h4.km, name, input, ipm80h4.km)
	{
	}

	public ipm80bo(string name, ipm80g input, string encoding) : this(ipm80h4.km, name, input, encoding)
	{
	}

	public ipm80bo(string file, string name, ipm80g input, string encoding) : this()
	{
		a(file);
		if (ipm80dl.j(name).Length > 0) i(name);
		if (input != null) a(input);
		for (int x = 0; x < encodings.Length; x++)
		{
			if (ipm80dl.c(encoding, encodings[x])) a(x);
		}
	}

	/// <summary>The file sent.</summary>
	public string a()
	{
		return file;
	}

	public void a(string value)
	{
		file = ipm80dl.j(value);
		k(file);
		if (file.Length > 0)
		{
			string name = System.IO.Path.GetFileName(file.Replace('\\', '/'));
			l(new ipm80dm { ky = name }.e());
			i(name);
		}
	}

	/// <summary>The stream read instead of the file.</summary>
	public ipm80g b()
	{
		return e();
	}

	public void a(ipm80g value)
	{
		b(value);
	}

	/// <summary>The name the receiver sees (name of the type and filename of the disposition).</summary>
	public new void i(string value)
	{
		base.i(value);
		b(value);
	}

}

}
