namespace nsoftware.core
{

/// <summary>
/// Events of the SMTP engine (ipm80hi) to its component.
/// </summary>
internal interface ipm80dr
{

	void a(string connectionEvent, int statusCode, string description);

	void b(int direction);

	void b(int errorCode, string description);

	void a(string address);

	void a(int direction, string message);

	void a(int direction);

	void a(int direction, long bytesTransferred, int percentDone);

}

}
