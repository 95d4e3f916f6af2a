namespace nsoftware.core
{

/// <summary>
/// Sink of the public Spop: the events of its POP engine (ipm80g0) through ipm80aw.
/// </summary>
internal interface ipm80hv : ipm80g0
{
}

}
