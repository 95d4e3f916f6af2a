namespace nsoftware.core
{
    /// <summary>
    /// Sink of the public Snntp: the events of its NNTP engine (ipm80hg).
    /// </summary>
    internal interface ISnntpEvents : ipm80hg
    {
    }
}
