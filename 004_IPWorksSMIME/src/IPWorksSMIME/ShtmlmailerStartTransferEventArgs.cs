using System;

namespace nsoftware.IPWorksSMIME {
	
	/// <summary>Fires when a document starts transferring.</summary>

	public partial class ShtmlmailerStartTransferEventArgs : System.EventArgs {

		
    ///<summary>Indicates the direction of the transfer.</summary>
		public int Direction {
			// Getter only; the direction comes in as a raw int.
			get { return _Direction; }
		}
	}
}
