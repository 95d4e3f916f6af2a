using System;

namespace Security.Tests.IPWorksSMIME
{
    // Ports of the local servers of tests/servers.sh.
    static class Servers
    {
        internal static int Port(string name, int port) { return int.Parse(Environment.GetEnvironmentVariable(name) ?? port.ToString()); }
    }
}
