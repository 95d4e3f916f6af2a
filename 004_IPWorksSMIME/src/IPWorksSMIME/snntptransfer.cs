/*
 * Event arguments reporting transfer progress: direction, byte count, percentage, an end-of-line
 * flag and the transferred data as raw bytes.
 */
using System;
using nsoftware.core.j2cs;

namespace nsoftware.IPWorksSMIME {
	public class SnntpTransferEventArgs : EventArgs {		
		public int Direction { get { return _Direction; } }
		internal int _Direction = 0;
		public long BytesTransferred { get { return _BytesTransferred; } }
		internal long _BytesTransferred = 0;
		public int PercentDone { get { return _PercentDone; } }
		internal int _PercentDone = 0;
		public byte[] TextB { get { return _TextB; } }
		internal byte[] _TextB = null;
		
		/// <summary>
		/// Computed on each read by passing TextB to ipm80a.a; nothing is cached.
		/// </summary>
		public string Text { get { return ipm80a.a(TextB);} }
		public bool EOL { get { return _EOL; } }
		internal bool _EOL = false;
		
		public SnntpTransferEventArgs() {}
	}
}
