namespace nsoftware.core
{

/// <summary>
/// Events of the NNTP engine (ipm80el) to its component.
/// </summary>
internal interface ipm80hg
{

	void a(string connectionEvent, int statusCode, string description);

	void b(int direction);

	void c(int errorCode, string description);

	void a(string group, int firstArticle, int lastArticle, bool canPost);

	void a(int articleNumber, string subject, string from, string articleDate, string messageId, string references, int articleSize, int articleLines, string otherHeaders);

	void a(int articleNumber, string header);

	void a(string field, string value);

	void b(int direction, string message);

	void a(int direction);

	void a(int direction, long bytesTransferred, int percentDone, byte[] text, bool EOL);

}

}
