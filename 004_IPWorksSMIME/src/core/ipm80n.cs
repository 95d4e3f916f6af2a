using System.IO;
using System.Text;

namespace nsoftware.core
{

/// <summary>
/// A file read or written at any position ("r" read, "w" read and write).
/// </summary>
internal class ipm80n
{

	private FileStream file;

	public ipm80n(string path, string mode)
	{
		file = mode.IndexOf('w') >= 0 ? new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite) : new FileStream(path, FileMode.Open, FileAccess.Read);
	}

	/// <summary>Sets the length of the file.</summary>
	public void a(long length)
	{
		file.SetLength(length);
	}

	/// <summary>Moves to the position.</summary>
	public void b(long position)
	{
		file.Seek(position, SeekOrigin.Begin);
	}

	public void a(byte[] data, int offset, int count)
	{
		file.Write(data, offset, count);
	}

	public void a(byte[] data)
	{
		file.Write(data, 0, data.Length);
	}

	/// <summary>Reads up to count bytes; 0 at the end of the file.</summary>
	public int b(byte[] data, int offset, int count)
	{
		return file.Read(data, offset, count);
	}

	/// <summary>The next line without its end (Latin-1); "" at the end of the file.</summary>
	public string a()
	{
		StringBuilder line = new StringBuilder();
		int c;
		while ((c = file.ReadByte()) != -1 && c != '\n')
		{
			if (c != '\r') line.Append((char)c);
		}
		return line.ToString();
	}

	public void b()
	{
		file.Close();
	}

}

}
