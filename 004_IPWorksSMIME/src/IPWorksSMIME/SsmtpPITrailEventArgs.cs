/*
 * Carries a Direction value and a Message string for PITrail events, readable by handlers and
 * written only from inside the assembly.
 */
#region Using

using System;

using nsoftware.IPWorksSMIME;

#endregion

namespace nsoftware.IPWorksSMIME {
	public class SsmtpPITrailEventArgs : System.EventArgs {
		
		public int Direction { get { return _Direction; } }
		public string Message { get { return _Message; } }

		#region Constructors
		public SsmtpPITrailEventArgs() : base() {}
		#endregion

		internal int _Direction = 0;

		internal string _Message = null;

	}

}
