namespace nsoftware.IPWorksSMIME {
	using System;
	using System.Runtime;
	using System.ComponentModel;
	using nsoftware.core;

	/// <summary>
	/// The Spop component is used to retrieve messages from POP servers.
	/// </summary>
	[DefaultEvent("OnTransfer")]
	[LicenseProvider(typeof(SpopExtraValues))]
	public class Spop : System.ComponentModel.Component, nsoftware.core.ipm80hv {
		/// <summary>
		/// Any exception from the lookup is swallowed, so callers only ever see an object or null.
		/// </summary>
		private static object GetHttpContext() {
			try {
				return GetHttpContextBase();
			} catch {
				return null;
			}
		}

		/// <summary>
		/// Always returns null here, so GetHttpContext returns null as well.
		/// </summary>
		private static object GetHttpContextBase() {
			return null;
		}

		/// <summary>
		/// The parameterless, key-only and container-only constructors all delegate to the full
		/// constructor, passing null for whatever was left out.
		/// </summary>
		public Spop() : this(null, null) { }

		public Spop(string rtk) : this(null, rtk) { }

		public Spop(System.ComponentModel.IContainer container) : this(container, null) { }

		bool rtk_pass = false;
		/// <summary>
		/// Builds the core object and sets its defaults, then tries the license sources in order:
		/// the design-time check, an explicitly supplied key, the HTTP-context runtime path, and
		/// finally plain LicenseManager validation.
		/// </summary>
		public Spop(System.ComponentModel.IContainer container, string rtk) {
			// Adding to the container lets the container dispose this component along with its
			// other components.
			if (container != null) container.Add(this);
			try {
				// obj receives this instance twice, once per role. Every property and method below
				// forwards to it, so it has to exist before anything else runs.
				obj = new nsoftware.core.ipm80aw(this, this);
				// These defaults match the DefaultValue attributes on the properties. The designer
				// skips serializing a property that equals its DefaultValue, so a change here
				// needs the matching attribute changed too, or saved forms will restore the wrong
				// value.
				obj.b8(0);
				obj.b(false);
				// The string overload of e backs MailServer and the int overload on the next line
				// backs MaxLines. The argument type alone picks which property is set.
				obj.e("");
				obj.e(0);
				// MessageNumber starts at 1, not 0.
				obj.c(1);
				obj.g("");
				// SigningAlgorithm defaults to "SHA1".
				obj.a("SHA1");
				// Timeout defaults to 60.
				obj.bd(60);
				// The string overload of b backs User; the bool overload above backs
				// IncludeHeaders.
				obj.b("");
			}
			catch (nsoftware.core.ipm80o e) {}

			// Provide design time license
			if (nsoftware.core.ipm80h4.a()) rtk_pass = true;
			else if (rtk != null) {
				// Design time key supplied directly to constructor
				this.rtk = rtk;
				// The supplied key is checked here, and rtk_pass is set only after the call
				// returns. If the check throws, the constructor throws and rtk_pass stays false.
				ipm80bn.a(24, typeof(Spop), rtk);
				// With rtk_pass set, the later methods skip their own lazy license check.
				rtk_pass = true;
			}
			else if (GetHttpContext() != null && System.ComponentModel.LicenseManager.CurrentContext.UsageMode == System.ComponentModel.LicenseUsageMode.Runtime) {
				// Swapping LicenseManager.CurrentContext is process-wide. Holding this lock keeps
				// two constructors on different threads from swapping and restoring it over each
				// other.
				lock (typeof(System.ComponentModel.LicenseManager)) {
					// Saved so the finally block can put the caller's context back.
					System.ComponentModel.LicenseContext prevContext = System.ComponentModel.LicenseManager.CurrentContext;
					try {
						//required to indicate to the LicenseManager that we are about to attempto a runtime usage of control;
						//allows us to access and read the deployed license files.
						System.ComponentModel.LicenseManager.CurrentContext = new ipm80go();
						// The context is assigned before it is locked because LicenseManager
						// refuses to change CurrentContext while a lock is held. The private
						// static key means only this class can unlock it.
						System.ComponentModel.LicenseManager.LockContext(licenseManagerLock);
						//because CurrentContext is User, the thread trying to access the licenses at runtime must look
						//at the CurrentContext to determine whether a license is available, and must not throw and exception.
						System.ComponentModel.LicenseManager.Validate(typeof(Spop), this);
					}
					catch (Exception) {
					}
					finally {
						// Unlocking has to come before the restore on the next line; setting
						// CurrentContext while the context is still locked throws
						// InvalidOperationException.
						System.ComponentModel.LicenseManager.UnlockContext(licenseManagerLock);
						// Restores the context even when Validate threw, so other components see
						// the caller's licensing mode again.
						System.ComponentModel.LicenseManager.CurrentContext = prevContext;
					}
				}
			}
			else {
				// LicenseManager.Validate throws LicenseException when no valid license is found,
				// so in that case the constructor fails. The returned License is kept so MyDispose
				// can release it.
				lob = System.ComponentModel.LicenseManager.Validate(typeof(Spop), this);
			}
		}

		internal nsoftware.core.ipm80aw obj = null;
		private System.ComponentModel.License lob;

		/// <summary>
		/// Releases the license before the core object. lob is nulled so a second Dispose does not
		/// dispose it twice, but obj.Dispose is called on every call.
		/// </summary>
		private void MyDispose() {
			if (lob != null) {
				lob.Dispose();
				lob = null;
			}

			obj.Dispose();
		}

		/// <summary>
		/// A private key for LockContext/UnlockContext, shared by all instances because the license
		/// context is global.
		/// </summary>
		private static readonly object licenseManagerLock = new object();

		private string rtk;
		[Category("SPOP")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Browsable(false)]
		[DefaultValue("")]
		[Description("Runtime license key (derived automatically from the development license).")]
		public string RuntimeLicense {
			// Returns a cached non-empty key directly. Otherwise it asks ipm80bn.a for one; any
			// exception leaves rtk unchanged, and a null result comes back as "".
			get {
				if (rtk != null && rtk.Length > 0) return rtk;
				try {
					int opid = 0;
					// opid is passed by ref, and its value after the call is not used.
					rtk = ipm80bn.a(24, typeof(Spop), ref opid);
				}
				catch (Exception e) {}
				if (rtk == null) return ""; else return rtk;
			}
			// A null or empty value is ignored and the previous key is kept. "-" first becomes rtk
			// and is then cleared to null, so the next get looks the key up again.
			set {
				if (value != null && value.Length > 0) rtk = value;
				if (value == "-") rtk = null;
			}
		}
        
		/// <summary>
		/// The finally block makes sure base.Dispose (container removal and the Disposed event)
		/// still runs when MyDispose throws.
		/// </summary>
		protected override void Dispose(bool disposing) {
			try { 
				MyDispose();
			}
			finally {
				base.Dispose(disposing);
			}
		}
        
		[DefaultValue("IP*Works! S/MIME V8 - www.product.example")]
		[Description("Information about the component. Click to visit the product web page.")]
		[ParenthesizePropertyName(true)]
		[Editor(typeof(AboutSpopTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string About {
			get { return "IP*Works! S/MIME V8 [Build 4121]"; }
			// Assignments are ignored, so designer-generated code that sets About still compiles
			// and runs; the getter always returns the same constant.
			set { }
		}

		/// <summary>
		/// Information about errors during data delivery.
		/// </summary>
		[Description("Information about errors during data delivery.")]
		public event OnErrorHandler OnError;
		public delegate void OnErrorHandler(object sender, SpopErrorEventArgs e);


		/// <summary>
		/// Fired to indicate changes in connection state.
		/// </summary>
		[Description("Fired to indicate changes in connection state.")]
		public event OnConnectionStatusHandler OnConnectionStatus;
		public delegate void OnConnectionStatusHandler(object sender, SpopConnectionStatusEventArgs e);

		/// <summary>
		/// Fires when the message completes transferring.
		/// </summary>
		/// <remarks>
		/// 	<para>The OnEndTransfer event fires when the message has completed transferring from the mail server.</para>
		/// </remarks>
		[Description("Fired when the message completes transferring.")]
		public event OnEndTransferHandler OnEndTransfer;
		public delegate void OnEndTransferHandler(object sender, SpopEndTransferEventArgs e);

		/// <summary>
		/// Fired for every message header being retrieved.
		/// </summary>
		[Description("Fired for every message header being retrieved.")]
		public event OnHeaderHandler OnHeader;
		public delegate void OnHeaderHandler(object sender, SpopHeaderEventArgs e);

		/// <summary>
		/// Fired for every message listed by ListMessageSizes and/or ListMessageUIDs.
		/// </summary>
		/// <remarks>
		/// The response to ListMessageSizes and ListMessageUIDs events is returned via OnMessageList events.
		/// </remarks>
		[Description("Fired for every message listed by ListMessageSizes and/or ListMessageUIDs.")]
		public event OnMessageListHandler OnMessageList;
		public delegate void OnMessageListHandler(object sender, SpopMessageListEventArgs e);

		/// <summary>
		/// Traces the commands sent to the mail server, and the respective replies.
		/// </summary>
		[Description("Traces the commands sent to the mail server, and the respective replies.")]
		public event OnPITrailHandler OnPITrail;
		public delegate void OnPITrailHandler(object sender, SpopPITrailEventArgs e);

		/// <summary>
		/// Fires when the message starts transferring.
		/// </summary>
		/// <remarks>
		/// 	<para>The OnStartTransfer event fires when the message starts transferring from the mail server. </para>
		/// </remarks>
		[Description("Fired when the message starts transferring.")]
		public event OnStartTransferHandler OnStartTransfer;
		public delegate void OnStartTransferHandler(object sender, SpopStartTransferEventArgs e);

		/// <summary>
		/// Fired while the message gets transferred from MailServer.
		/// </summary>
		/// <remarks>
		///	<para>The event is the body of the message received from the mail server and is fired once for each line of the message.
		/// The body will include the headers if the IncludeHeaders property is true.
		/// To control the number of lines retrieved with each step of the transfer, use the MaxLines property.</para>
		/// </remarks>
		[Description("Fired while the message gets transferred from MailServer.")]
		public event OnTransferHandler OnTransfer;
		public delegate void OnTransferHandler(object sender, SpopTransferEventArgs e);

		/// <summary>
		/// All events will be synchronized through this control.
		/// </summary>
		[Browsable(true)]
		[DefaultValue(null)]
		[Description("If set to a valid Control, all event calls are synchronized through it.")]
		public System.Windows.Forms.Control InvokeThrough {
			get { return invoker; }
			// Null means event handlers run on whichever thread raises the event.
			set { invoker = value; }
		}
		private System.Windows.Forms.Control invoker;

		/// <summary>
		/// Gets or sets an object that can be used to synchronize access to this component.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("Gets or sets an object that can be used to synchronize access to this component.")]
		public object SyncRoot {
			// Reads and writes go straight to obj; this class stores no sync object of its own.
			get { return obj.dw(); }
			set { ((nsoftware.core.ipm80h4)obj).f(value); }
		}

		/// <summary>
		/// Raises OnConnectionStatus. The event-raising methods below follow the same pattern:
		/// nothing is built when no handler is attached, handlers run on the InvokeThrough
		/// control's thread when one is needed, and a handler exception is reported through OnError
		/// and then handed to obj.
		/// </summary>
		void nsoftware.core.ipm80g0.a(string connectionEvent, int statusCode, string description) {
			if (OnConnectionStatus != null) {
				SpopConnectionStatusEventArgs e = new SpopConnectionStatusEventArgs();
				e._ConnectionEvent = connectionEvent;
				e._StatusCode = statusCode;
				e._Description = description;
				try {
					// InvokeRequired is true only when the caller is not on the control's thread;
					// otherwise the handler is called directly.
					if (invoker != null && invoker.InvokeRequired) {
						lock (this) {
							// BeginInvoke queues the handler on the control's thread. The loop
							// below keeps this thread waiting until the handler has finished, so
							// the event still completes before control returns to the core, just
							// as a direct call would.
							System.IAsyncResult ar = invoker.BeginInvoke(OnConnectionStatus, new object[] { this, e });
							while (!ar.IsCompleted) nsoftware.core.ipm80gg.a(this, 10);
							// EndInvoke rethrows any exception the handler threw on the control's
							// thread, so the catch below also sees handler failures from the
							// marshalled path.
							invoker.EndInvoke(ar);
						}
					}
					else OnConnectionStatus(this, e);
				}
				catch (Exception ex_) {
					// A handler exception is wrapped with code -1 and its message is prefixed with
					// "External application error: ", so it can be told apart from errors raised
					// by the core itself.
					ipm80o excp_ = new ipm80o(ex_, -1, "External application error: " + ex_.Message); 
					// OnError gets the wrapped code and text before obj receives the exception.
					if (OnError != null) {
						SpopErrorEventArgs err_ = new SpopErrorEventArgs();
						err_._ErrorCode = excp_.a();
						err_._Description = excp_.b();
						OnError(this, err_);
					}
					((nsoftware.core.ipm80h4)obj).d(excp_);
				}
			}
		}

		void nsoftware.core.ipm80g0.b(int direction) {
			if (OnEndTransfer != null) {
				SpopEndTransferEventArgs e = new SpopEndTransferEventArgs();
				e._Direction = direction;
				try {
					if (invoker != null && invoker.InvokeRequired) {
						lock (this) {
							System.IAsyncResult ar = invoker.BeginInvoke(OnEndTransfer, new object[] { this, e });
							while (!ar.IsCompleted) nsoftware.core.ipm80gg.a(this, 10);
							invoker.EndInvoke(ar);
						}
					}
					else OnEndTransfer(this, e);
				}
				catch (Exception ex_) {
					ipm80o excp_ = new ipm80o(ex_, -1, "External application error: " + ex_.Message); 
					if (OnError != null) {
						SpopErrorEventArgs err_ = new SpopErrorEventArgs();
						err_._ErrorCode = excp_.a();
						err_._Description = excp_.b();
						OnError(this, err_);
					}
					((nsoftware.core.ipm80h4)obj).d(excp_);
				}
			}
		}

		/// <summary>
		/// Raises OnError. Unlike the other events, a failure in this handler is not routed back
		/// into OnError, which would otherwise call the failing handler again.
		/// </summary>
		void nsoftware.core.ipm80g0.b(int errorCode, string description) {
			if (OnError != null) {
				SpopErrorEventArgs e = new SpopErrorEventArgs();
				e._ErrorCode = errorCode;
				e._Description = description;
				try {
					if (invoker != null && invoker.InvokeRequired) {
						lock (this) {
							System.IAsyncResult ar = invoker.BeginInvoke(OnError, new object[] { this, e });
							while (!ar.IsCompleted) nsoftware.core.ipm80gg.a(this, 10);
							invoker.EndInvoke(ar);
						}
					}
					else OnError(this, e);
				}
				catch (Exception ex_) {
					// Only handed to obj, without a second OnError call.
					ipm80o excp_ = new ipm80o(ex_, -1, "External application error: " + ex_.Message); 
					((nsoftware.core.ipm80h4)obj).d(excp_);
				}
			}
		}

		void nsoftware.core.ipm80g0.a(string field, string value) {
			if (OnHeader != null) {
				SpopHeaderEventArgs e = new SpopHeaderEventArgs();
				e._Field = field;
				e._Value = value;
				try {
					if (invoker != null && invoker.InvokeRequired) {
						lock (this) {
							System.IAsyncResult ar = invoker.BeginInvoke(OnHeader, new object[] { this, e });
							while (!ar.IsCompleted) nsoftware.core.ipm80gg.a(this, 10);
							invoker.EndInvoke(ar);
						}
					}
					else OnHeader(this, e);
				}
				catch (Exception ex_) {
					ipm80o excp_ = new ipm80o(ex_, -1, "External application error: " + ex_.Message); 
					if (OnError != null) {
						SpopErrorEventArgs err_ = new SpopErrorEventArgs();
						err_._ErrorCode = excp_.a();
						err_._Description = excp_.b();
						OnError(this, err_);
					}
					((nsoftware.core.ipm80h4)obj).d(excp_);
				}
			}
		}

		void nsoftware.core.ipm80g0.a(int messageNumber, string messageUID, int messageSize) {
			if (OnMessageList != null) {
				SpopMessageListEventArgs e = new SpopMessageListEventArgs();
				e._MessageNumber = messageNumber;
				e._MessageUID = messageUID;
				e._MessageSize = messageSize;
				try {
					if (invoker != null && invoker.InvokeRequired) {
						lock (this) {
							System.IAsyncResult ar = invoker.BeginInvoke(OnMessageList, new object[] { this, e });
							while (!ar.IsCompleted) nsoftware.core.ipm80gg.a(this, 10);
							invoker.EndInvoke(ar);
						}
					}
					else OnMessageList(this, e);
				}
				catch (Exception ex_) {
					ipm80o excp_ = new ipm80o(ex_, -1, "External application error: " + ex_.Message); 
					if (OnError != null) {
						SpopErrorEventArgs err_ = new SpopErrorEventArgs();
						err_._ErrorCode = excp_.a();
						err_._Description = excp_.b();
						OnError(this, err_);
					}
					((nsoftware.core.ipm80h4)obj).d(excp_);
				}
			}
		}

		void nsoftware.core.ipm80g0.a(int direction, string message) {
			if (OnPITrail != null) {
				SpopPITrailEventArgs e = new SpopPITrailEventArgs();
				e._Direction = direction;
				e._Message = message;
				try {
					if (invoker != null && invoker.InvokeRequired) {
						lock (this) {
							System.IAsyncResult ar = invoker.BeginInvoke(OnPITrail, new object[] { this, e });
							while (!ar.IsCompleted) nsoftware.core.ipm80gg.a(this, 10);
							invoker.EndInvoke(ar);
						}
					}
					else OnPITrail(this, e);
				}
				catch (Exception ex_) {
					ipm80o excp_ = new ipm80o(ex_, -1, "External application error: " + ex_.Message); 
					if (OnError != null) {
						SpopErrorEventArgs err_ = new SpopErrorEventArgs();
						err_._ErrorCode = excp_.a();
						err_._Description = excp_.b();
						OnError(this, err_);
					}
					((nsoftware.core.ipm80h4)obj).d(excp_);
				}
			}
		}

		void nsoftware.core.ipm80g0.a(int direction) {
			if (OnStartTransfer != null) {
				SpopStartTransferEventArgs e = new SpopStartTransferEventArgs();
				e._Direction = direction;
				try {
					if (invoker != null && invoker.InvokeRequired) {
						lock (this) {
							System.IAsyncResult ar = invoker.BeginInvoke(OnStartTransfer, new object[] { this, e });
							while (!ar.IsCompleted) nsoftware.core.ipm80gg.a(this, 10);
							invoker.EndInvoke(ar);
						}
					}
					else OnStartTransfer(this, e);
				}
				catch (Exception ex_) {
					ipm80o excp_ = new ipm80o(ex_, -1, "External application error: " + ex_.Message); 
					if (OnError != null) {
						SpopErrorEventArgs err_ = new SpopErrorEventArgs();
						err_._ErrorCode = excp_.a();
						err_._Description = excp_.b();
						OnError(this, err_);
					}
					((nsoftware.core.ipm80h4)obj).d(excp_);
				}
			}
		}

		/// <summary>
		/// text is passed through as the same byte array reference, and EOL is copied as given.
		/// </summary>
		void nsoftware.core.ipm80g0.a(int direction, long bytesTransferred, int percentDone, byte[] text, bool EOL) {
			if (OnTransfer != null) {
				SpopTransferEventArgs e = new SpopTransferEventArgs();
				e._Direction = direction;
				e._BytesTransferred = bytesTransferred;
				e._PercentDone = percentDone;
				e._TextB = text;
				e._EOL = EOL;
				try {
					if (invoker != null && invoker.InvokeRequired) {
						lock (this) {
							System.IAsyncResult ar = invoker.BeginInvoke(OnTransfer, new object[] { this, e });
							while (!ar.IsCompleted) nsoftware.core.ipm80gg.a(this, 10);
							invoker.EndInvoke(ar);
						}
					}
					else OnTransfer(this, e);
				}
				catch (Exception ex_) {
					ipm80o excp_ = new ipm80o(ex_, -1, "External application error: " + ex_.Message); 
					if (OnError != null) {
						SpopErrorEventArgs err_ = new SpopErrorEventArgs();
						err_._ErrorCode = excp_.a();
						err_._Description = excp_.b();
						OnError(this, err_);
					}
					((nsoftware.core.ipm80h4)obj).d(excp_);
				}
			}
		}

			/// <summary>
		/// The current selected certificate.
		/// </summary>
		/// <remarks>
		///  The component uses one or more Certificate objects
		///   (depending on the purpose of your code) to hold information about certificates.
		///   A Certificate object exposes properties which provide access to certificate information.
		/// </remarks>
		[Category("SPOP")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Browsable(true)]
		[Description("The current selected certificate.")]
		[Editor(typeof(CertificateUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public Certificate Certificate {
			get {
				// Each read builds a new Certificate wrapper, so two reads do not return the same
				// object. A null from obj gives a null result.
				nsoftware.core.ipm80d2 retval = obj.f();
				return (retval == null) ? null : new Certificate(retval);
			}
			set {
				// Assigning null clears the certificate. Core ipm80o errors are rethrown as
				// IPWorksSMIMESpopException with the original as its source. The other setters and
				// methods use the same translation, and exceptions of other types pass through
				// unchanged.
				try { obj.b(value != null ? value.Unwrap() : null); }
				catch (nsoftware.core.ipm80o src_) { throw new IPWorksSMIMESpopException(src_); }
			}
		}
		/// <summary>
		/// The designer calls this by name convention; the certificate is written to designer code
		/// only when it is non-null.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		private bool ShouldSerializeCertificate() { return (this.Certificate != null); }

		/// <summary>
		/// A set of properties related to firewall access.
		/// </summary>
		/// <remarks>
		/// The Firewall type describes a set of  properties related to firewall access for a component.
		/// </remarks>
		[Category("SPOP")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Browsable(true)]
		[Description("A set of properties related to firewall access.")]
		public Firewall Firewall {
			get {
				// As with Certificate, a new Firewall wrapper is built on every read.
				nsoftware.core.ipm80a9 retval = obj.c7();
				return (retval == null) ? null : new Firewall(retval);
			}
			set {
				// obj is cast to ipm80fk to reach the firewall setter, because this overload of a
				// is reached through that type rather than on ipm80aw directly.
				try { ((nsoftware.core.ipm80fk)obj).a(value != null ? value.Unwrap() : null); }
				catch (nsoftware.core.ipm80o src_) { throw new IPWorksSMIMESpopException(src_); }
			}
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		private bool ShouldSerializeFirewall() { return (this.Firewall != null); }

		/// <summary>
		/// Collection of the message headers as retrieved from the server.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Collection of the message headers as retrieved from the server.")]
		[Category("SPOP")]
		public HeaderList MessageHeaders { get { return new HeaderList(obj.x(), true); } }

		/// <summary>
		/// A collection of recipients for the current message.
		/// </summary>
		[Category("SPOP")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(false)]
		[Description("A collection of recipients for the current message.")]
		public MessageRecipientList MessageRecipients {
			// A new list wrapper over obj.z() is built on every read, so keep one reference when
			// iterating.
			get { return new MessageRecipientList(obj.z(), true); }
		}

		/// <summary>
		/// Contains the certificate of the message signer.
		/// </summary>
		/// <remarks>
		/// The SignerCert property contains the certificate used to sign the message.
		/// </remarks>
		[Category("SPOP")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Browsable(true)]
		[Description("Contains the certificate of the message signer.")]
		[Editor(typeof(CertificateUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public Certificate SignerCert {
			get {
				// A new Certificate wrapper is built on every read, and null comes back when obj
				// has no signer certificate.
				nsoftware.core.ipm80d2 retval = obj.c();
				return (retval == null) ? null : new Certificate(retval);
			}
			set {
				try { obj.a(value != null ? value.Unwrap() : null); }
				catch (nsoftware.core.ipm80o src_) { throw new IPWorksSMIMESpopException(src_); }
			}
		}
		/// <summary>
		/// Serialized only when a signer certificate is present.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		private bool ShouldSerializeSignerCert() { return (SignerCert != null); }

		/// <summary>
		/// The certificate chain of the signing certificate.
		/// </summary>
		/// <remarks>
		/// The SignerCertChain stores the certificate chain of the signing certificate in the message.
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("The certificate chain of the signing certificate.")]
		[Category("SPOP")]
		public CertificateList SignerCertChain {
			// A new list wrapper is built on each read.
			get { return new CertificateList(obj.d(), true); }
		}

		/// <summary>
		/// The authentication mechanism to be used when connecting to the mail server.
		/// </summary>
		[Browsable(true)]
		[DefaultValue(SpopAuthMechanisms.amUserPassword)]
		[Description("The authentication mechanism to be used when connecting to the mail server.")]
		[Category("SPOP")]
		public SpopAuthMechanisms AuthMechanism {
			get {
				// The int from obj is cast straight to the enum, so a value without a named member
				// still comes through as a number.
				return (SpopAuthMechanisms) obj.b5();
			}
			set {
				try { obj.b8((int) value); }
				catch (nsoftware.core.ipm80o src_) { throw new IPWorksSMIMESpopException(src_); }
			}
		}

		/// <summary>
		/// Used to send additional commands directly to the server.
		/// </summary>
		/// <remarks>
		/// Internally, this component determines which commands need to be sent based on the properties and
		/// methods used. If you need additional commands you can set this property. The contents of this property
		/// will be added to the outgoing stream directly.
		/// </remarks>
		[DefaultValue("")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[Description("Used to send additional commands directly to the server.")]
		[Category("SPOP")]
		public string Command {
			// Always returns "", so reading the property never shows the command that was sent.
			get { return ""; }
			set {
				// The string overload of d carries Command; the int overload carries MailPort.
				try { obj.d(value); }
				catch (nsoftware.core.ipm80o src_) { throw new IPWorksSMIMESpopException(src_); }
			}
		}

		/// <summary>
		/// Shows whether the component is connected.
		/// </summary>
		/// <remarks>
		/// 	<para>The Connected property shows whether the component is connected to the mail server.</para>
		/// </remarks>
		[DefaultValue(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[Description("Shows whether the component is connected.")]
		[Category("SPOP")]
		public bool Connected {
			get { return obj.cv(); }
			set {
				try { obj.k(value); }
				catch (nsoftware.core.ipm80o src_) { throw new IPWorksSMIMESpopException(src_); }
			}
		}

		/// <summary>
		/// The current status of the component.
		/// </summary>
		[Browsable(true)]
		[DefaultValue(true)]
		[Description("The current status of the component.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Category("SPOP")]
		[ReadOnly(true)]
		public bool Idle {
			get { return obj.u(); }
		}

		/// <summary>
		/// Instructs the component to include the headers in the MessageText and LocalFile.
		/// </summary>
		/// <remarks>
		/// If this property is set to false, only the message body will be returned in MessageText.
		/// </remarks>
		[Category("SPOP")]
		[DefaultValue(false)]
		[Browsable(true)]
		[Description("Instructs the component to include the headers in the MessageText and LocalFile.")]
		public bool IncludeHeaders {
			get { return obj.ao(); }
			set {
				try { obj.b(value); }
				catch (nsoftware.core.ipm80o src_) { throw new IPWorksSMIMESpopException(src_); }
			}
		}

		/// <summary>
		/// The last reply from the server.
		/// </summary>
		/// <remarks>
		/// The server reply is the text that follows the response code (+/-) from the server.
		/// </remarks>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("The last reply from the server.")]
		[Category("SPOP")]
		[DefaultValue("")]
		[ReadOnly(true)]
		public string LastReply {
			get { return obj.b8(); }
		}

		/// <summary>
		/// The name of the local host or user-assigned IP interface through which connections are initiated or accepted.
		/// </summary>
		/// <remarks>
		/// <para>The LocalHost property allows the application to select the network interface to use for either Outgoing or Incoming connections. The application may select the network interface for Outgoing connections by setting the LocalHost property prior to the <see cref="Connect">Connect</see>.</para>
		/// <para>The LocalHost property just provides a way to bind a client or server application to a particular network interface, it does not change the TCP/IP routing for the machine.</para>
		/// </remarks>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("The name of the local host or user-assigned IP interface through which connections are initiated or accepted.")]
		[DefaultValue("")]
		[Category("SPOP")]
		public string LocalHost {
			get { return obj.c0(); }
			set {
				try { obj.an(value); }
				catch (nsoftware.core.ipm80o src_) { throw new IPWorksSMIMESpopException(src_); }
			}
		}

		/// <summary>
		/// The server port for POP (default 110).
		/// </summary>
		/// <remarks>
		/// 	<para>This property specifies the TCP port on the mail server the component will connect to.</para>
		/// </remarks>
		[Category("SPOP")]
		[DefaultValue(110)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("The server port for POP (default 110).")]
		public int MailPort {
			get { return obj.aq(); }
			set {
				// The int overload of d, distinct from the string overload that Command uses.
				try { obj.d(value); }
				catch (nsoftware.core.ipm80o src_) { throw new IPWorksSMIMESpopException(src_); }
			}
		}

		/// <summary>
		/// The name or address of a mail server (internet post office server).
		/// </summary>
		/// <remarks>
		/// 	<para>This is the host name or IP address of your mail server. This must be set before calling the Connect method.</para>
		/// </remarks>
		[Category("SPOP")]
		[DefaultValue("")]
		[Browsable(true)]
		[Description("The name or address of a mail server (internet post office server).")]
		public string MailServer {
			get { return obj.ac(); }
			set {
				try { obj.e(value); }
				catch (nsoftware.core.ipm80o src_) { throw new IPWorksSMIMESpopException(src_); }
			}
		}

		/// <summary>
		/// The maximum number of message lines besides headers to retrieve.
		/// </summary>
		/// <remarks>
		/// The <b>MaxLines</b> property sets the maximum number of message lines to retrieve. Only the first
		/// <b>MaxLines</b> lines will be transferred. This value is ignored if set to zero.
		/// </remarks>
		[DefaultValue(0)]
		[Category("SPOP")]
		[Browsable(true)]
		[Description("The maximum number of message lines besides headers to retrieve.")]
		public int MaxLines {
			get { return obj.ai(); }
			set {
				// The int overload of e; the string overload backs MailServer.
				try { obj.e(value); }
				catch (nsoftware.core.ipm80o src_) { throw new IPWorksSMIMESpopException(src_); }
			}
		}

		/// <summary>
		/// The value of the CC header of the last retrieved message.
		/// </summary>
		/// <remarks>
		/// The MessageCc property holds the contents of the CC header of the last retrieved message.
		///  The value will be identical to the contents of the <i>value</i> parameter of the header
		/// event where the <i>field</i> equals "cc". Set IncludeHeaders property is not required.
		/// </remarks>
		[Category("SPOP")]
		[DefaultValue("")]
		[Browsable(true)]
		[Description("The value of the CC header of the last retrieved message.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ReadOnly(true)]
		public string MessageCc {
			get { return obj.n(); }
		}

		/// <summary>
		/// The number of messages waiting in the mailbox.
		/// </summary>
		/// <remarks>
		/// The MessageCount property holds the number of messages waiting in the mailbox.
		/// </remarks>
		[Browsable(true)]
		[Category("SPOP")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("The number of messages waiting in the mailbox.")]
		[DefaultValue(0)]
		[ReadOnly(true)]
		public int MessageCount {
			get { return obj.l(); }
		}

		/// <summary>
		/// The value of the date header of the last retrieved message.
		/// </summary>
		/// <remarks>
		/// The MessageDate property holds the contents of the date header on the last retrieved message.
		/// The value will be identical to the contents of the <i>value</i> parameter of the header
		/// event where the <i>field</i> equals "date". Set IncludeHeaders property is not required.
		/// </remarks>
		[Browsable(true)]
		[Category("SPOP")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("The value of the date header of the last retrieved message.")]
		[DefaultValue("")]
		[ReadOnly(true)]
		public string MessageDate {
			get { return obj.aj(); }
		}

		/// <summary>
		/// Whether or not the current message is encrypted.
		/// </summary>
		/// <remarks>
		/// The component examines the message upon retrieval to view whether or not it is encrypted.
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ReadOnly(true)]
		[Category("SPOP")]
		[Browsable(true)]
		[DefaultValue(false)]
		[Description("Whether or not the current message is encrypted.")]
		public bool MessageEncrypted {
			get { return obj.a(); }
		}

		/// <summary>
		/// The value of the from header of the last retrieved message.
		/// </summary>
		/// <remarks>
		/// The MessageFrom property holds the contents of the from header on the last retrieved message.
		/// The value will be identical to the contents of the <i>value</i> parameter of the header
		/// event where the <i>field</i> equals "from". Set IncludeHeaders property is not required.
		/// </remarks>
		[ReadOnly(true)]
		[Category("SPOP")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("The value of the from header of the last retrieved message.")]
		[DefaultValue("")]
		public string MessageFrom {
			get { return obj.af(); }
		}

		/// <summary>
		/// A string representation of the full headers of the message as retrieved from the server.
		/// </summary>
		[Category("SPOP")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("A string representation of the full headers of the message as retrieved from the server.")]
		[DefaultValue("")]
		[ReadOnly(true)]
		public string MessageHeadersString {
			get { return obj.al(); }
		}

		/// <summary>
		/// Current (selected) message.
		/// </summary>
		/// <remarks>
		/// The MessageNumber property specifies the number of the message to be selected prior to, e.g., calling Retrieve.
		/// </remarks>
		[Category("SPOP")]
		[Browsable(true)]
		[Description("Current (selected) message.")]
		[DefaultValue(1)]
		public int MessageNumber {
			get { return obj.ap(); }
			set {
				// Sets the message that Retrieve and the other per-message methods work on; it
				// starts at 1.
				try { obj.c(value); }
				catch (nsoftware.core.ipm80o src_) { throw new IPWorksSMIMESpopException(src_); }
			}
		}

		/// <summary>
		/// The value of the Reply-To header of the last retrieved message.
		/// </summary>
		/// <remarks>
		/// The MessageReplyTo property holds the contents of the Reply-To header of the last retrieved message.
		///  The value will be identical to the contents of the <i>value</i> parameter of the header
		/// event where the <i>field</i> equals "reply-to". Set IncludeHeaders property is not required.
		/// </remarks>
		[ReadOnly(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Category("SPOP")]
		[Description("The value of the Reply-To header of the last retrieved message.")]
		[DefaultValue("")]
		[Browsable(true)]
		public string MessageReplyTo {
			get { return obj.ah(); }
		}

		/// <summary>
		/// Whether or not the current message is signed.
		/// </summary>
		/// <remarks> The component examines the message upon retrieval to view whether or not it is signed.</remarks>
		[Browsable(true)]
		[Category("SPOP")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("Whether or not the current message is signed.")]
		[DefaultValue(false)]
		[ReadOnly(true)]
		public bool MessageSigned {
			get { return obj.g(); }
		}

		/// <summary>
		/// The size in bytes of the current message.
		/// </summary>
		/// <remarks>
		/// The MessageSize property holds the size of the message in bytes.
		/// </remarks>
		[Description("The size in bytes of the current message.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ReadOnly(true)]
		[Category("SPOP")]
		[DefaultValue(0)]
		[Browsable(true)]
		public int MessageSize {
			get { return obj.r(); }
		}

		/// <summary>
		/// The value of the Subject header of the last retrieved message.
		/// </summary>
		/// <remarks>
		/// The MessageSubject property holds the contents of the Subject header of the last retrieved message.
		///  The value will be identical to the contents of the <i>value</i> parameter of the header
		/// event where the <i>field</i> equals "subject". Set IncludeHeaders property is not required.
		/// </remarks>
		[Description("The value of the Subject header of the last retrieved message.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Category("SPOP")]
		[Browsable(true)]
		[DefaultValue("")]
		[ReadOnly(true)]
		public string MessageSubject {
			get { return obj.an(); }
		}

		/// <summary>
		/// The full text of the message as retrieved from the server.
		/// </summary>
		/// <remarks>
		/// The MessageText property stores the full message that was retrieved from the mail server.
		/// </remarks>
		[Browsable(true)]
		[DefaultValue("")]
		[Category("SPOP")]
		[Description("The full text of the message as retrieved from the server.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ReadOnly(true)]
		public string MessageText {
			get { return obj.j(); }
		}

		/// <summary>
		/// The value of the To header of the last retrieved message.
		/// </summary>
		/// <remarks>
		/// The MessageTo property holds the contents of the To header of the last retrieved message.
		///  The value will be identical to the contents of the <i>value</i> parameter of the header
		/// event where the <i>field</i> equals "to". Set IncludeHeaders property is not required.
		/// </remarks>
		[ReadOnly(true)]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Category("SPOP")]
		[Description("The value of the To header of the last retrieved message.")]
		[DefaultValue("")]
		public string MessageTo {
			get { return obj.t(); }
		}

		/// <summary>
		/// The unique identifier of the message as specified by the server.
		/// </summary>
		[ReadOnly(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Category("SPOP")]
		[Description("The unique identifier of the message as specified by the server.")]
		[DefaultValue("")]
		[Browsable(true)]
		public string MessageUID {
			get { return obj.ag(); }
		}

		/// <summary>
		/// The password for the mailbox user.
		/// </summary>
		/// <remarks>
		/// 	<para>This is the password assigned to the <see cref="User">User</see> property.</para>
		/// </remarks>
		[Category("SPOP")]
		[DefaultValue("")]
		[Browsable(true)]
		[Description("The password for the mailbox user.")]
		public string Password {
			get { return obj.m(); }
			set {
				try { obj.g(value); }
				catch (nsoftware.core.ipm80o src_) { throw new IPWorksSMIMESpopException(src_); }
			}
		}

		/// <summary>
		/// Textual description of the signature hash algorithm.
		/// </summary>
		[Browsable(true)]
		[DefaultValue("SHA1")]
		[Description("Textual description of the signature hash algorithm.")]
		[Category("SPOP")]
		public string SigningAlgorithm {
			get { return obj.e(); }
			set {
				try { obj.a(value); }
				catch (nsoftware.core.ipm80o src_) { throw new IPWorksSMIMESpopException(src_); }
			}
		}

		/// <summary>
		/// A timeout for the component.
		/// </summary>
		/// <remarks>
		/// 	<para>If this property is set to a positive value, the component will allow the operation to complete, or timeout.</para>
		/// 	<para>If this property is set to 0,the component will process any messages that are already in the queue, and will not block.</para>
		/// 	<para>If this property is set to -1,the component will block indefinitely until the operation completes.</para>
		/// </remarks>
		[DefaultValue(60)]
		[Category("SPOP")]
		[Description("A timeout for the component.")]
		[Browsable(true)]
		public int Timeout {
			get { return obj.di(); }
			set {
				// The remarks above give the meaning of positive values, 0 and -1.
				try { obj.bd(value); }
				catch (nsoftware.core.ipm80o src_) { throw new IPWorksSMIMESpopException(src_); }
			}
		}

		/// <summary>
		/// Cumulative size in bytes of messages in the mailbox (including headers).
		/// </summary>
		/// <remarks>
		/// The TotalSize property contains the total message size when the mailbox is opened.
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(true)]
		[Category("SPOP")]
		[Description("Cumulative size in bytes of messages in the mailbox (including headers).")]
		[DefaultValue(0L)]
		[ReadOnly(true)]
		public long TotalSize {
			get { return obj.aa(); }
		}

		/// <summary>
		/// The user identifier for the mailbox.
		/// </summary>
		/// <remarks>
		/// 	<para>This is the user name assigned by the server for the mailbox being retrieved from.</para>
		/// </remarks>
		[DefaultValue("")]
		[Browsable(true)]
		[Category("SPOP")]
		[Description("The user identifier for the mailbox.")]
		public string User {
			get { return obj.w(); }
			set {
				// The string overload of b.
				try { obj.b(value); }
				catch (nsoftware.core.ipm80o src_) { throw new IPWorksSMIMESpopException(src_); }
			}
		}

        /// <summary>
        /// Processes one component-specific config setting string and returns the current value of the setting as a String.
        /// </summary>
        /// <remarks>
        /// <para>This method is used to set a configuration setting(if a configuration setting string is passed in), or to retrieve the current value of a configuration setting(if only the configuration setting name is passed in).</para>
        /// </remarks>
        /// <param name="configurationString">
        /// The entire configuration setting, or the name of a configuration setting.  If only the name of the setting is given, config returns the current value of that configuration setting.  If the name and a value are given, config evaluates the string and sets the configuration setting.
        /// </param>
		public string Config(string configurationString) {
			// A lazy license check for instances whose constructor did not set rtk_pass. rtk may
			// still be null here. rtk_pass is set only after the check returns, so if it throws
			// the next call checks again. Every public method below repeats this guard.
			if (!rtk_pass) {
				ipm80bn.a(24, typeof(Spop), rtk);
				rtk_pass = true;
			}
			// A name alone reads the setting's current value; a name with a value sets it. Either
			// way the current value is returned.
			try { return obj.ar(configurationString); }
			catch (nsoftware.core.ipm80o src_) { throw new IPWorksSMIMESpopException(src_); }
		}

		/// <summary>
		/// Connects to the mail server using the credentials specified in the User and Password properties.
		/// </summary>
		public void Connect() {
			if (!rtk_pass) {
				ipm80bn.a(24, typeof(Spop), rtk);
				rtk_pass = true;
			}
			// User and Password are expected to be set before this call.
			try { obj.ak(); }
			catch (nsoftware.core.ipm80o src_) { throw new IPWorksSMIMESpopException(src_); }
		}

		/// <summary>
		/// Decrypts the specified message body.
		/// </summary>
		public void Decrypt() {
			if (!rtk_pass) {
				ipm80bn.a(24, typeof(Spop), rtk);
				rtk_pass = true;
			}
			try { obj.i(); }
			catch (nsoftware.core.ipm80o src_) { throw new IPWorksSMIMESpopException(src_); }
		}

		/// <summary>
		/// Decrypts and Verifies the specified message body.
		/// </summary>
		public void DecryptAndVerifySignature() {
			if (!rtk_pass) {
				ipm80bn.a(24, typeof(Spop), rtk);
				rtk_pass = true;
			}
			try { obj.h(); }
			catch (nsoftware.core.ipm80o src_) { throw new IPWorksSMIMESpopException(src_); }
		}

		/// <summary>
		/// Deletes the current message.
		/// </summary>
		/// <remarks>This method deletes (expunges) the current message from the mailbox.</remarks>
		public void Delete() {
			if (!rtk_pass) {
				ipm80bn.a(24, typeof(Spop), rtk);
				rtk_pass = true;
			}
			// The core deletes the message selected by MessageNumber.
			try { obj.ar(); }
			catch (nsoftware.core.ipm80o src_) { throw new IPWorksSMIMESpopException(src_); }
		}

		/// <summary>
		/// Disconnects from the mail server.
		/// </summary>
		/// <remarks>
		/// 	<para>This method sends a quit signal to the mail server, disconnects from it and deletes all the messages that are marked to be deleted.</para>
		/// </remarks>
		public void Disconnect() {
			if (!rtk_pass) {
				ipm80bn.a(24, typeof(Spop), rtk);
				rtk_pass = true;
			}
			// The remarks above describe what this method sends to the server and which messages
			// it removes.
			try { obj.p(); }
			catch (nsoftware.core.ipm80o src_) { throw new IPWorksSMIMESpopException(src_); }
		}

		/// <summary>
		/// Processes events from the internal event queue.
		/// </summary>
		public void DoEvents() {
			if (!rtk_pass) {
				ipm80bn.a(24, typeof(Spop), rtk);
				rtk_pass = true;
			}
			try { obj.dh(); }
			catch (nsoftware.core.ipm80o src_) { throw new IPWorksSMIMESpopException(src_); }
		}

		/// <summary>
		/// Interrupt the current method.
		/// </summary>
		/// <remarks>
		/// 	<para>This method interrupts any method call in progress.</para>
		/// </remarks>
		public void Interrupt() {
			if (!rtk_pass) {
				ipm80bn.a(24, typeof(Spop), rtk);
				rtk_pass = true;
			}
			try { obj.be(); }
			catch (nsoftware.core.ipm80o src_) { throw new IPWorksSMIMESpopException(src_); }
		}

		/// <summary>
		/// Lists message sizes.
		/// </summary>
		/// <remarks>
		/// 	<para>This method requests message size information from the server for all messages in the mailbox. Message sizes of individual messages can be retrieved from the OnMessageList event fired during the execution of this method.</para>
		/// </remarks>
		public void ListMessageSizes() {
			if (!rtk_pass) {
				ipm80bn.a(24, typeof(Spop), rtk);
				rtk_pass = true;
			}
			// Results come back through OnMessageList events fired during this call, not as a
			// return value.
			try { obj.s(); }
			catch (nsoftware.core.ipm80o src_) { throw new IPWorksSMIMESpopException(src_); }
		}

		/// <summary>
		/// Lists message unique identifiers.
		/// </summary>
		/// <remarks>
		/// 	<para>This method requests message unique identifier information from the server for all messages in the mailbox. Message unique identifiers of individual messages can be retrieved from the OnMessageList event fired during the execution of this method.</para>
		/// </remarks>
		public void ListMessageUIDs() {
			if (!rtk_pass) {
				ipm80bn.a(24, typeof(Spop), rtk);
				rtk_pass = true;
			}
			// Results arrive through OnMessageList events, the same as ListMessageSizes.
			try { obj.ae(); }
			catch (nsoftware.core.ipm80o src_) { throw new IPWorksSMIMESpopException(src_); }
		}

		public string LocalizeDate(string dateTime) {
			if (!rtk_pass) {
				ipm80bn.a(24, typeof(Spop), rtk);
				rtk_pass = true;
			}
			try { return obj.f(dateTime); }
			catch (nsoftware.core.ipm80o src_) { throw new IPWorksSMIMESpopException(src_); }
		}

		/// <summary>
		/// Resets the current message number.
		/// </summary>
		public void Reset() {
			if (!rtk_pass) {
				ipm80bn.a(24, typeof(Spop), rtk);
				rtk_pass = true;
			}
			try { obj.k(); }
			catch (nsoftware.core.ipm80o src_) { throw new IPWorksSMIMESpopException(src_); }
		}

		/// <summary>
		/// Retrieves the current message from the mailbox.
		/// </summary>
		public void Retrieve() {
			if (!rtk_pass) {
				ipm80bn.a(24, typeof(Spop), rtk);
				rtk_pass = true;
			}
			// Header, flag and text properties such as MessageSubject, MessageSigned and
			// MessageText describe the last retrieved message, so read them after this returns.
			try { obj.y(); }
			catch (nsoftware.core.ipm80o src_) { throw new IPWorksSMIMESpopException(src_); }
		}

		/// <summary>
		/// Retrieves headers for the current message.
		/// </summary>
		/// <remarks>
		/// 	<para>The method retrieves headers for the current message.</para>
		/// </remarks>
		public void RetrieveHeaders() {
			if (!rtk_pass) {
				ipm80bn.a(24, typeof(Spop), rtk);
				rtk_pass = true;
			}
			// Fills the header properties and raises OnHeader without transferring the message
			// body.
			try { obj.am(); }
			catch (nsoftware.core.ipm80o src_) { throw new IPWorksSMIMESpopException(src_); }
		}

		public void SetMessageStream(System.IO.Stream messageStream) {
			if (!rtk_pass) {
				ipm80bn.a(24, typeof(Spop), rtk);
				rtk_pass = true;
			}
			// The caller's stream is wrapped by j2cs.ipm80g.a before it is handed to obj.
			try { obj.a(nsoftware.core.j2cs.ipm80g.a(messageStream)); }
			catch (nsoftware.core.ipm80o src_) { throw new IPWorksSMIMESpopException(src_); }
		}

		/// <summary>
		/// Verifies the specified message body.
		/// </summary>
		public void VerifySignature() {
			if (!rtk_pass) {
				ipm80bn.a(24, typeof(Spop), rtk);
				rtk_pass = true;
			}
			// The no-argument overload of b; it is unrelated to the User and IncludeHeaders
			// setters that share the name.
			try { obj.b(); }
			catch (nsoftware.core.ipm80o src_) { throw new IPWorksSMIMESpopException(src_); }
		}
	}

}
