namespace nsoftware.core
{

/// <summary>
/// Events of the IMAP engine (ipm80eo) to its component.
/// </summary>
internal interface ipm80fb
{

	void a(string connectionEvent, int statusCode, string description);

	void b(int direction);

	void a(string field, string value);

	void a(string mailbox, string user, string rights);

	void b(string mailbox, string separator, string flags);

	void a(string messageId, string subject, string messageDate, string from, string flags, int size);

	void a(string partId, int size, string contentType, string filename, string contentEncoding, string parameters, string multipartMode);

	void a(int direction, string message);

	void a(int direction);

	void a(int direction, long bytesTransferred, int percentDone, string text);

}

}
