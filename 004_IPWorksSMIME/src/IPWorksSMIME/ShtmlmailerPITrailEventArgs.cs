using System;

namespace nsoftware.IPWorksSMIME {
	
	/// <summary>Fires when commands are sent and responses are received from the server.</summary>

	public partial class ShtmlmailerPITrailEventArgs : System.EventArgs {

		
    ///<summary>Indicates the direction of the message.</summary>
		public int Direction {
			// Raw int with no range checked here.
			get { return _Direction; }
		}
    
    ///<summary>Contains the message sent by the client or received from the server.</summary>
		public string Message {
			// Getter only; handlers cannot change the traced text.
			get { return _Message; }
		}
	}
}
