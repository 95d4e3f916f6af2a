namespace nsoftware.core
{

/// <summary>
/// A part of a message structure (MessagePart): id, size, content type, file name, encoding, parameters, multipart mode.
/// </summary>
internal class ipm80iu : ipm80d5
{

	private string id, contentType, fileName, encoding, parameters, multipartMode;

	private int size;

	public ipm80iu() : this("", 0, "", "", "", "", "")
	{
	}

	public ipm80iu(string id, int size, string contentType, string fileName, string encoding, string parameters, string multipartMode)
	{
		this.id = ipm80dl.j(id);
		this.size = size;
		this.contentType = ipm80dl.j(contentType);
		this.fileName = ipm80dl.j(fileName);
		this.encoding = ipm80dl.j(encoding);
		this.parameters = ipm80dl.j(parameters);
		this.multipartMode = ipm80dl.j(multipartMode);
	}

	public string a() { return parameters; }

	public string b() { return contentType; }

	public string c() { return multipartMode; }

	public string d() { return fileName; }

	public int e() { return size; }

	public string f() { return encoding; }

	public string g() { return id; }

}

}
