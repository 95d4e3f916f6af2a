namespace nsoftware.core
{

/// <summary>
/// Events of the Shtmlmailer engine (ipm80gs) to its component: those of the HTML mail engine.
/// </summary>
internal interface ipm80ip : ipm80aa
{
}

}
