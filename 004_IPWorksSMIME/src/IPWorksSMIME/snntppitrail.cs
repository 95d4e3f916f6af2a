/*
 * Event arguments holding a message string and an integer direction, settable only within this
 * assembly.
 */
using System;
using nsoftware.core.j2cs;

namespace nsoftware.IPWorksSMIME {
	public class SnntpPITrailEventArgs : EventArgs {		
		public int Direction { get { return _Direction; } }
		internal int _Direction = 0;
		public string Message { get { return _Message; } }
		internal string _Message = null;
		
		public SnntpPITrailEventArgs() {}
	}
}
