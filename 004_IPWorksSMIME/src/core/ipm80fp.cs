namespace nsoftware.core
{

/// <summary>
/// Events of the Ssmtp engine (ipm80ii) to its component: those of the SMTP engine.
/// </summary>
internal interface ipm80fp : ipm80dr
{
}

}
