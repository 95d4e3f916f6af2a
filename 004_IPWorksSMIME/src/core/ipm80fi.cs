namespace nsoftware.core
{

/// <summary>
/// Events of the MIME engine: a header of a part, the progress.
/// </summary>
internal interface ipm80fi
{
	void a(int partIndex, string field, byte[] value);

	void a(int percentDone);
}

}
