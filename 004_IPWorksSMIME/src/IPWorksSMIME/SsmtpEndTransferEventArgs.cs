/*
 * Holds the Direction of an end-of-transfer event; code in the assembly sets the internal field,
 * and callers only read it.
 */
#region Using

using System;

using nsoftware.IPWorksSMIME;

#endregion

namespace nsoftware.IPWorksSMIME {
	public class SsmtpEndTransferEventArgs : System.EventArgs {
		
		public int Direction { get { return _Direction; } }

		#region Constructors
		public SsmtpEndTransferEventArgs() : base() {}
		#endregion

		internal int _Direction = 0;

	}

}
