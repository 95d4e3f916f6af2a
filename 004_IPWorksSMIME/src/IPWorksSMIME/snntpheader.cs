/*
 * Event arguments holding one header as a field name and value, each null until set internally.
 */
using System;
using nsoftware.core.j2cs;

namespace nsoftware.IPWorksSMIME {
	public class SnntpHeaderEventArgs : EventArgs {		
		public string Field { get { return _Field; } }
		internal string _Field = null;
		public string Value { get { return _Value; } }
		internal string _Value = null;
		
		public SnntpHeaderEventArgs() {}
	}
}
