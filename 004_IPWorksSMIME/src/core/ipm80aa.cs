namespace nsoftware.core
{

/// <summary>
/// Events of the HTML mail engine (ipm80ht) to its component.
/// </summary>
internal interface ipm80aa
{

	void a(string connectionEvent, int statusCode, string description);

	void b(int direction);

	void a(int errorCode, string description);

	void b(int direction, string message);

	void a(int direction);

	/// <summary>
	/// Transfer progress: the bytes moved so far in the direction and the percentage done.
	/// </summary>
	void a(int direction, long bytesTransferred, int percentDone);

}

}
