using System;

namespace nsoftware.IPWorksSMIME {
	
	/// <summary>Fires when a document finishes transferring.</summary>

	public partial class ShtmlmailerEndTransferEventArgs : System.EventArgs {

		
    ///<summary>Indicates the direction of the transfer.</summary>
		public int Direction {
			// Getter only; the direction comes in as a raw int.
			get { return _Direction; }
		}
	}
}
