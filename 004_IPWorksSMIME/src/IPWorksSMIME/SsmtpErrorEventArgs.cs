/*
 * Reports an error event as a numeric code plus a description, read-only to handlers and filled
 * through internal fields.
 */
#region Using

using System;
using System.ComponentModel;

using nsoftware.IPWorksSMIME;

#endregion

namespace nsoftware.IPWorksSMIME {
	public class SsmtpErrorEventArgs : System.EventArgs {
		
		public int ErrorCode { get { return _ErrorCode; } }
		public string Description { get { return _Description; } }

		#region Constructors
		public SsmtpErrorEventArgs() : base() {}
		#endregion

		internal int _ErrorCode = 0;

		/// <summary>
		/// Null until assigned.
		/// </summary>
		internal string _Description = null;

	}

}
