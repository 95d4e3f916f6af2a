/*
 * Event arguments pairing an article number with a header string; both are read-only outside this
 * assembly.
 */
using System;
using nsoftware.core.j2cs;

namespace nsoftware.IPWorksSMIME {
	public class SnntpGroupSearchEventArgs : EventArgs {		
		public int ArticleNumber { get { return _ArticleNumber; } }
		internal int _ArticleNumber = 0;
		public string Header { get { return _Header; } }
		internal string _Header = null;
		
		public SnntpGroupSearchEventArgs() {}
	}
}
