/*
 * Passes one Address string to Expand event handlers; the internal field is null until code in the
 * assembly assigns it.
 */
#region Using

using System;

using nsoftware.IPWorksSMIME;

#endregion

namespace nsoftware.IPWorksSMIME {
	public class SsmtpExpandEventArgs : System.EventArgs {
		
		public string Address { get { return _Address; } }

		#region Constructors
		public SsmtpExpandEventArgs() : base() {}
		#endregion

		internal string _Address = null;

	}

}
