/*
 * Groups the byte counts that bound a message and its surrounding header and trailer, plus a
 * buffer count and block size.
 */
using System.ComponentModel;

namespace nsoftware.Sys.Internal.Public
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public struct SecPkgContext_StreamSizes 
	{
      public int  cbHeader; 
      public int  cbTrailer; 
      public int  cbMaximumMessage; 
      public int  cBuffers; 
      public int  cbBlockSize; 
  	}

}//namespace
