namespace nsoftware.core
{

/// <summary>
/// Events of the Sfilemailer engine (ipm80c5) to its component: those of the mail engine with attachments.
/// </summary>
internal interface ipm80dc : ipm80di
{
}

}
