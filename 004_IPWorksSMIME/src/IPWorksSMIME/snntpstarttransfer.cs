/*
 * Event arguments holding only an integer direction, which stays 0 unless set internally.
 */
using System;
using nsoftware.core.j2cs;

namespace nsoftware.IPWorksSMIME {
	public class SnntpStartTransferEventArgs : EventArgs {		
		public int Direction { get { return _Direction; } }
		internal int _Direction = 0;
		
		public SnntpStartTransferEventArgs() {}
	}
}
