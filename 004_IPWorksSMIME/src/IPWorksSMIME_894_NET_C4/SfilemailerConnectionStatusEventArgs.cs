using System;

namespace nsoftware.IPWorksSMIME {
	
	/// <summary>Fired when the status of a particular connection changes.</summary>

	public class ShtmlmailerConnectionStatusEventArgs : System.EventArgs {

		
    ///<summary>Contains text representing the event.</summary>
		public string ConnectionEvent {
			get { return _ConnectionEvent; }
		}
	internal string _ConnectionEvent = null;
    
    ///<summary>Contains an informational status code.</summary>
		public int StatusCode {
			get { return _StatusCode; }
		}
	internal int _StatusCode = 0;
    
    ///<summary>Contains a description of the event or status.</summary>
		public string Description {
			get { return _Description; }
		}
	internal string _Description = null;
	}
}
