/*
 * Holds a connection's protocol code plus cipher, hash and key-exchange identifiers, each paired
 * with a strength value.
 */
using System.ComponentModel;

namespace nsoftware.Sys.Internal.Public
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public struct SecPkgContext_ConnectionInfo 
	{
      public uint dwProtocol; 
      public ushort aiCipher; 
      public uint dwCipherStrength; 
      public ushort aiHash; 
      public uint dwHashStrength; 
      public ushort aiExch; 
      public uint dwExchStrength; 
  	}

}//namespace
