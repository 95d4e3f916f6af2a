using System;

// The module's unload registration (called as bf.W.zx): the handler runs when the domain unloads or the process exits.
internal class bf
{
    internal static readonly bf W = new bf();

    internal void zx(EventHandler handler)
    {
        AppDomain.CurrentDomain.DomainUnload += handler;
        AppDomain.CurrentDomain.ProcessExit += handler;
    }
}
