namespace nsoftware.core
{

/// <summary>
/// The Data content: its octets (a).
/// </summary>
internal class ipm80v : ipm80gq
{
}

}
