/*
 * Reports a transfer as Direction, BytesTransferred and PercentDone; handlers only read them, and
 * code in the assembly sets the internal fields.
 */
#region Using

using System;

using nsoftware.IPWorksSMIME;

#endregion

namespace nsoftware.IPWorksSMIME {
	public class SsmtpTransferEventArgs : System.EventArgs {
		
		public int Direction { get { return _Direction; } }
		public long BytesTransferred { get { return _BytesTransferred; } }
		public int PercentDone { get { return _PercentDone; } }

		#region Constructors
		public SsmtpTransferEventArgs() : base() {}
		#endregion

		internal int _Direction = 0;

		/// <summary>
		/// Declared as long, so counts above Int32.MaxValue fit.
		/// </summary>
		internal long _BytesTransferred = 0;

		internal int _PercentDone = 0;

	}

}
