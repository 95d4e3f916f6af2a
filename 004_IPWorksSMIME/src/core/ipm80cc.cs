namespace nsoftware.core
{

/// <summary>
/// The ContentInfo of a signature or of compressed data, read from a message.
/// </summary>
internal class ipm80cc : ipm80i5
{
}

}
