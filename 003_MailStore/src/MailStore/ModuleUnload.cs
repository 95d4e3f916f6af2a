using System;

// The module's unload registration: the handler runs when the domain unloads or the process exits.
internal class ModuleUnload
{
    internal static readonly ModuleUnload Instance = new ModuleUnload();

    internal void Register(EventHandler handler)
    {
        AppDomain.CurrentDomain.DomainUnload += handler;
        // Both events are hooked, so the handler can run twice and must cope with a repeat call.
        AppDomain.CurrentDomain.ProcessExit += handler;
    }
}
