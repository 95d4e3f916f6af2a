namespace nsoftware.core
{

/// <summary>
/// Events of the mail engine with attachments (ipm80hp) to its component.
/// </summary>
internal interface ipm80di
{

	/// <summary>
	/// Overloads of a and b differ only in their parameter lists, so each new member needs a
	/// distinct signature.
	/// </summary>
	void a(string connectionEvent, int statusCode, string description);

	void b(int direction);

	void a(int errorCode, string description);

	void b(int direction, string message);

	void a(int direction);

	void a(int direction, long bytesTransferred, int percentDone);

}

}
