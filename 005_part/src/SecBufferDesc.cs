/*
 * Bundles a version number, an entry count and a pointer to SecBuffer entries.
 */
using System.ComponentModel;

namespace nsoftware.Sys.Internal.Public
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public struct SecBufferDesc 
	{ 
	  public uint ulVersion; 
	  public uint cBuffers; 
	  unsafe public SecBuffer *pBuffers; 
	} 

}//namespace
