/*
 * Event-argument classes for the Sfilemailer connection, transfer, error and PITrail events. Each
 * is a read-only holder: public getters expose internal fields that code in this assembly fills
 * after construction, before the event is raised, so handlers only read them. A field left unset
 * keeps its default of zero for numbers and null for strings.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using nsoftware.core;
using static nsoftware.core.ipm80bn;
using static nsoftware.core.ipm80by;
using static nsoftware.core.ipm80dl;
using static nsoftware.core.ipm80fn;
using static nsoftware.core.j2cs.ipm80g;
using nsoftware.core.j2cs;
using static nsoftware.core.j2cs.ipm80a;
using static nsoftware.core.ipm80gg;

namespace nsoftware.IPWorksSMIME {
	public class SfilemailerConnectionStatusEventArgs : EventArgs
	{
		public string ConnectionEvent
		{
			get { return _ConnectionEvent; }
		}
		
		public int StatusCode
		{
			get { return _StatusCode; }
		}
		
		public string Description
		{
			get { return _Description; }
		}

		/// <summary>
		/// Filled internally before the event fires; a handler sees null here if nothing set it.
		/// </summary>
		internal string _ConnectionEvent = null;
		internal int _StatusCode = 0;
		internal string _Description = null;
		
		public SfilemailerConnectionStatusEventArgs() {
		}
		
	}
	
	public class SfilemailerEndTransferEventArgs : EventArgs
	{
		public int Direction {
			get { return _Direction; }
		}
		internal int _Direction = 0;
		
		public SfilemailerEndTransferEventArgs() {
		}
		
	}
	
	public class SfilemailerErrorEventArgs : EventArgs
	{
		public int ErrorCode
		{
			get { return _ErrorCode; }
		}
		
		public string Description
		{
			get { return _Description; }
		}
		
		internal int _ErrorCode = 0;
		internal string _Description = null;
		public SfilemailerErrorEventArgs() {
		}
		
	}
	
	public class SfilemailerPITrailEventArgs : EventArgs
	{
		public int Direction
		{
			get { return _Direction; }
		}
		
		
		public string Message
		{
			get { return _Message; }
		}
		
		internal int _Direction = 0;
		internal string _Message = null;
		public SfilemailerPITrailEventArgs() {
		}
		
	}
	
	public class SfilemailerStartTransferEventArgs : EventArgs
	{
		public int Direction {
			get { return _Direction; }
		}
		internal int _Direction = 0;
		
		public SfilemailerStartTransferEventArgs() {
		}
		
	}
	
	public class SfilemailerTransferEventArgs : EventArgs
	{
		public int Direction
		{
			get { return _Direction; }
		}
		/// <summary>
		/// Held as a long, so counts beyond the int range are carried, while PercentDone stays an
		/// int.
		/// </summary>
		public long BytesTransferred
		{
			get { return _BytesTransferred; }
		}
		public int PercentDone
		{
			get { return _PercentDone; }
		}
		
		internal int _Direction = 0;
		internal long _BytesTransferred = 0;
		internal int _PercentDone = 0;
		public SfilemailerTransferEventArgs() {
		}
		
	}
}
