/*
 * Carries the event name, status code and description of a connection status notification.
 * Handlers only read them, and code inside the assembly sets the internal fields.
 */
#region Using

using System;
using System.ComponentModel;

using nsoftware.IPWorksSMIME;

#endregion

namespace nsoftware.IPWorksSMIME {
	public class SsmtpConnectionStatusEventArgs : System.EventArgs {
		
		public string ConnectionEvent { get { return _ConnectionEvent; } }
		public int StatusCode { get { return _StatusCode; } }
		public string Description { get { return _Description; } }

		#region Constructors
		public SsmtpConnectionStatusEventArgs() : base() {}
		#endregion

		/// <summary>
		/// Stays null until assigned, as does _Description.
		/// </summary>
		internal string _ConnectionEvent = null;

		internal int _StatusCode = 0;

		internal string _Description = null;

	}

}
