namespace nsoftware.core
{

/// <summary>
/// An image of an HTML message (HTMLImageData of the public HTMLImage): file, Content-ID (null: made from the
/// name when the HTML is parsed), content type.
/// </summary>
internal class ipm80av : ipm80dm
{

	private string id;

	public ipm80av()
	{
	}

	public ipm80av(string file)
	{
		ky = ipm80dl.j(file);
	}

	public ipm80av(string file, string contentId, string type)
	{
		ky = ipm80dl.j(file);
		id = contentId;
		kz = ipm80dl.j(type);
	}

	public string b()
	{
		return ky;
	}

	public string c()
	{
		return id;
	}

	public void c(string value)
	{
		id = value;
	}

	public string GetFile() { return ky; }
	public void SetFile(string value) { ky = ipm80dl.j(value); }
	public string GetId() { return id == null ? ipm80h4.km : id; }
	public void SetId(string value) { id = value == null || value.Length == 0 ? null : value; }
	public string GetImageType() { return kz; }
	public void SetImageType(string value) { kz = ipm80dl.j(value); }

}

}
