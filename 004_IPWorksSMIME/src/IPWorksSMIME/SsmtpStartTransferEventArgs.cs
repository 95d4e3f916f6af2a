/*
 * Holds the Direction of a start-of-transfer event, read-only to handlers, set internally and 0 by
 * default.
 */
#region Using

using System;

using nsoftware.IPWorksSMIME;

#endregion

namespace nsoftware.IPWorksSMIME {
	public class SsmtpStartTransferEventArgs : System.EventArgs {
		
		public int Direction { get { return _Direction; } }

		#region Constructors
		public SsmtpStartTransferEventArgs() : base() {}
		#endregion

		internal int _Direction = 0;

	}

}
