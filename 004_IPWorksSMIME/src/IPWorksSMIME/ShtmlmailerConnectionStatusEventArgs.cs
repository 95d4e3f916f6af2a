using System;

namespace nsoftware.IPWorksSMIME {
	
	/// <summary>Fired when the status of a particular connection changes.</summary>

	public partial class ShtmlmailerConnectionStatusEventArgs : System.EventArgs {

		
    ///<summary>Contains text representing the event.</summary>
		public string ConnectionEvent {
			// This part has a getter only, so handlers can read the event text but cannot change
			// it.
			get { return _ConnectionEvent; }
		}
    
    ///<summary>Contains an informational status code.</summary>
		public int StatusCode {
			// A plain int with no range checked here.
			get { return _StatusCode; }
		}
    
    ///<summary>Contains a description of the event or status.</summary>
		public string Description {
			get { return _Description; }
		}
	}
}
