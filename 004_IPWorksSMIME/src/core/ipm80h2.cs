namespace nsoftware.core
{

/// <summary>
/// Sink of the public Simap: the events of its IMAP engine (ipm80fb) through ipm80fv.
/// </summary>
internal interface ipm80h2 : ipm80fb
{
}

}
