using System;

namespace nsoftware.IPWorksSMIME {
	
	/// <summary>Information about errors during data delivery.</summary>

	public partial class ShtmlmailerErrorEventArgs : System.EventArgs {

		
    ///<summary>The error code.</summary>
		public int ErrorCode {
			// Getter only; handlers read the code and cannot change it.
			get { return _ErrorCode; }
		}
    
    ///<summary>A description of the error.</summary>
		public string Description {
			// Free text that goes with ErrorCode.
			get { return _Description; }
		}
	}
}
