/*
 * Holds a service's name, protocol and 16-bit port, with aliases stored as an Int32.
 */
using System;
using System.ComponentModel;

namespace nsoftware.Sys.Internal.Public
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public struct servent
	{
		public string name;
		public Int32 aliases;
		public Int16 port;
		public string protocol;
	}

}//namespace
