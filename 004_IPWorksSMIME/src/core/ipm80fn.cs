using System.ComponentModel;

namespace nsoftware.core
{

/// <summary>
/// The licence a component holds: the key it was given (NUL-terminated bytes), if any.
/// </summary>
internal class ipm80fn : License
{

	private string key;

	public ipm80fn(byte[] key)
	{
		if (key != null)
		{
			this.key = System.Text.Encoding.Default.GetString(key).TrimEnd('\0');
		}
	}

	public override string LicenseKey
	{
		get { return key; }
	}

	public override void Dispose()
	{
		key = null;
	}

}

}
