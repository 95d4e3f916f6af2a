namespace nsoftware.core
{

/// <summary>
/// Events of the POP engine (ipm80du) to its component.
/// </summary>
internal interface ipm80g0
{

	void a(string connectionEvent, int statusCode, string description);

	void b(int direction);

	void b(int errorCode, string description);

	void a(string field, string value);

	void a(int messageNumber, string messageUID, int messageSize);

	void a(int direction, string message);

	void a(int direction);

	void a(int direction, long bytesTransferred, int percentDone, byte[] text, bool EOL);

}

}
