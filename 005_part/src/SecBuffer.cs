/*
 * Describes one buffer as a byte length, a type code and an unmanaged data pointer.
 */
using System.ComponentModel;

namespace nsoftware.Sys.Internal.Public
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public struct SecBuffer 
	{ 
	  public int cbBuffer; 
	  public uint BufferType;
	  unsafe public byte *pvBuffer;
	}

}//namespace
