using System;

namespace nsoftware.IPWorksSMIME {
	
	/// <summary>Fires during a document transfer.</summary>

	public partial class ShtmlmailerTransferEventArgs : System.EventArgs {

		
    ///<summary>Indicates the direction of the transfer.</summary>
		public int Direction {
			get { return _Direction; }
		}
    
    ///<summary>The number of bytes transferred.</summary>
		public long BytesTransferred {
			// A long, so counts above int's 2,147,483,647 bytes do not wrap.
			get { return _BytesTransferred; }
		}
    
    ///<summary>The percentage of the transfer completed.</summary>
		public int PercentDone {
			// Getter only; a plain int with no range checked here.
			get { return _PercentDone; }
		}
	}
}
