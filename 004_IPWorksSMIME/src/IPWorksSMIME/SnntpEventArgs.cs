namespace nsoftware.IPWorksSMIME {
	using System;
	using System.Runtime.Serialization;
	using System.Windows.Forms;
	using System.Drawing.Design;
	using System.ComponentModel;
	using System.Security.Permissions;
	using nsoftware.core;
	using nsoftware.core.j2cs;
	using nsoftware.async;

	/// <summary>A standard IPWorksSMIME Exception (SNNTP specific).</summary>
	[Serializable]
	public class IPWorksSMIMESnntpException : IPWorksSMIMEException {
		public IPWorksSMIMESnntpException() : base() { }

		public IPWorksSMIMESnntpException(String msg) : base(msg) { }

		public IPWorksSMIMESnntpException(String msg, System.Exception e) : base(msg, e) { }

		/// <summary>
		/// Needed so the [Serializable] exception can be rebuilt when it is deserialized.
		/// </summary>
		protected IPWorksSMIMESnntpException(SerializationInfo info, StreamingContext context) : base(info, context) { }

		/// <summary>
		/// Only code allowed to use serialization formatters may read the exception's state.
		/// </summary>
		[SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter=true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context) {
			base.GetObjectData(info, context);
		}

		/// <summary>
		/// Wraps the internal ipm80o error so callers only see a public exception type.
		/// </summary>
		internal IPWorksSMIMESnntpException(ipm80o e) : base(e) {}
	}

	#region Event Arg Classes

	#region Connection Status
	/// <summary>
	///   The arguments for the ConnectionStatus event handler.
	/// </summary>
	public class SnntpConnectionStatusEventArgs : EventArgs {
		/// <summary>
		/// The component fills these internal fields before raising the event; handlers can only
		/// read them.
		/// </summary>
		internal String _ConnectionEvent = null;
		/// <summary>
		///   Contains the ConnectionEvent about the event.
		/// </summary>
		public String ConnectionEvent {
			get { return _ConnectionEvent; }
		}

		internal int _StatusCode = 0;
		/// <summary>
		///   Contains the StatusCode about the event.
		/// </summary>
		public int StatusCode {
			get { return _StatusCode; }
		}

		internal String _Description = null;
		/// <summary>
		///   Contains the Description about the event.
		/// </summary>
		public String Description {
			get { return _Description; }
		}

		/// <summary>
		///   Creates a new SnntpConnectionStatusEventArgs object.
		/// </summary>
		public SnntpConnectionStatusEventArgs() {
		}
	}
	#endregion

	#region EndTransfer
	/// <summary>
	///   The arguments for the EndTransfer event handler.
	/// </summary>
	public class SnntpEndTransferEventArgs : EventArgs {
		/// <summary>
		/// Left at 0 unless the component sets it before raising the event.
		/// </summary>
		internal int _Direction = 0;
		/// <summary>
		///   Contains the Direction about the event.
		/// </summary>
		public int Direction {
			get { return _Direction; }
		}

		/// <summary>
		///   Creates a new SnntpEndTransferEventArgs object.
		/// </summary>
		public SnntpEndTransferEventArgs() {
		}
	}
	#endregion

	#region Error
	/// <summary>
	///   The arguments for the Error event handler.
	/// </summary>
	public class SnntpErrorEventArgs : EventArgs {
		internal int _ErrorCode = 0;
		/// <summary>
		///   Contains the ErrorCode about the event.
		/// </summary>
		public int ErrorCode {
			get { return _ErrorCode; }
		}

		internal String _Description = null;
		/// <summary>
		///   Contains the Description about the event.
		/// </summary>
		public String Description {
			get { return _Description; }
		}

		/// <summary>
		///   Creates a new SnntpErrorEventArgs object.
		/// </summary>
		public SnntpErrorEventArgs() {
		}
	}
	#endregion

	#region GroupList
	/// <summary>
	///   The arguments for the GroupList event handler.
	/// </summary>
	public class SnntpGroupListEventArgs : EventArgs {
		internal String _Group = null;
		/// <summary>
		///   Contains the Group about the event.
		/// </summary>
		public String Group {
			get { return _Group; }
		}

		/// <summary>
		/// Both article numbers default to 0 when the component does not set them.
		/// </summary>
		internal int _FirstArticle = 0;
		/// <summary>
		///   Contains the FirstArticle about the event.
		/// </summary>
		public int FirstArticle {
			get { return _FirstArticle; }
		}

		internal int _LastArticle = 0;
		/// <summary>
		///   Contains the LastArticle about the event.
		/// </summary>
		public int LastArticle {
			get { return _LastArticle; }
		}

		internal bool _CanPost = false;
		/// <summary>
		///   Contains the CanPost about the event.
		/// </summary>
		public bool CanPost {
			get { return _CanPost; }
		}

		/// <summary>
		///   Creates a new SnntpGroupListEventArgs object.
		/// </summary>
		public SnntpGroupListEventArgs() {
		}
	}
	#endregion

	#endregion
}
