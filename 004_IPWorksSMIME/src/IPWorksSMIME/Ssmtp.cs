/*
 * Wraps an internal object, obj, as a .NET designer component for sending, signing, encrypting and
 * queueing mail. The constructor creates obj with this instance as its callback target, loads it
 * with the property defaults, and settles the license check once. Properties and public methods
 * forward straight to obj and turn its ipm80o exceptions into IPWorksSMIMESsmtpException; each
 * method first repeats the runtime-key step if the constructor did not pass it. obj reports back
 * through the explicit ipm80dr callbacks, which build Ssmtp*EventArgs, can marshal handlers onto
 * the InvokeThrough control, and send handler exceptions to OnError and back to obj. The state
 * they share is obj, the key rtk and the flag rtk_pass.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;

using System.Runtime.CompilerServices;


using nsoftware.IPWorksSMIME;


namespace nsoftware.IPWorksSMIME{
	#region ConnectionStatusEventArgs.cs
	/// <summary>
	/// Arguments for OnConnectionStatus. The ipm80dr callback in Ssmtp fills the underscore fields,
	/// and the properties give handlers read-only access to them.
	/// </summary>
	public class SsmtpConnectionStatusEventArgs : System.EventArgs{
		public string _ConnectionEvent;
		public string ConnectionEvent {
			get { return _ConnectionEvent; }
		}
		internal int _StatusCode;
		public int StatusCode {
			get { return _StatusCode; }
		}
		public string _Description;
		public string Description {
			get { return _Description; }
		}
	}
	#endregion


	#region EndTransferEventArgs.cs
	/// <summary>
	/// Arguments for OnEndTransfer. Direction is copied unchanged from the value obj passes to the
	/// callback.
	/// </summary>
	public class SsmtpEndTransferEventArgs : System.EventArgs{
		internal int _Direction;
		public int Direction {
			get { return _Direction; }
		}
	}
	#endregion


	#region ErrorEventArgs.cs
	/// <summary>
	/// Arguments for OnError. Ssmtp builds these in two cases: when obj reports an error, and when
	/// an event handler throws. In the second case ErrorCode and Description come from the wrapping
	/// ipm80o, which is built with code -1.
	/// </summary>
	public class SsmtpErrorEventArgs : System.EventArgs{
		internal int _ErrorCode;
		public int ErrorCode {
			get { return _ErrorCode; }
		}
		public string _Description;
		public string Description {
			get { return _Description; }
		}
	}
	#endregion


	#region ExpandEventArgs.cs
	/// <summary>
	/// Arguments for OnExpand. Each instance holds one address from a single callback, so a reply
	/// with several addresses raises the event several times.
	/// </summary>
	public class SsmtpExpandEventArgs : System.EventArgs{
		public string _Address;
		public string Address {
			get {
				return _Address;
			}
		}
	}
	#endregion


	#region PITrailEventArgs.cs
	/// <summary>
	/// Arguments for OnPITrail. They carry the direction and the text of one traced protocol line
	/// exactly as obj supplies them.
	/// </summary>
	public class SsmtpPITrailEventArgs : System.EventArgs{
		internal int _Direction;
		public int Direction {
			get { return _Direction; }
		}
		internal string _Message;
		public string Message {
			get { return _Message; }
		}
	}
	#endregion


	#region StartTransferEventArgs.cs
	/// <summary>
	/// Arguments for OnStartTransfer. Direction is the same integer obj later passes in Transfer
	/// and EndTransfer callbacks.
	/// </summary>
	public class SsmtpStartTransferEventArgs : System.EventArgs{
		internal int _Direction;
		public int Direction {
			get {
				return _Direction;
			}
		}
	}
	#endregion


	#region TransferEventArgs.cs
	/// <summary>
	/// Arguments for OnTransfer. BytesTransferred is a long, so counts above int range survive;
	/// PercentDone is copied as given, and this class applies no range check to it.
	/// </summary>
	public class SsmtpTransferEventArgs : System.EventArgs{
		internal int _Direction;
		public int Direction {
			get { return _Direction; }
		}
		public long _BytesTransferred;
		public long BytesTransferred {
			get { return _BytesTransferred; }
		}
		public int _PercentDone;
		public int PercentDone {
			get { return _PercentDone; }
		}
	}
	#endregion


	/// <summary>
	/// The values are 0, 1, 2 and 4, with no 3. AuthMechanism casts obj's integer straight to this
	/// enum, so a value with no name here still comes back as an unnamed enum value rather than an
	/// error.
	/// </summary>
	public enum SsmtpAuthMechanisms{
		amUserPassword = 0,
		amLogin = 1,
		amPlain = 2,
		amCramMD5 = 4
	}
	/// <summary>
	/// Cast to and from int in the Sensitivity property, so the numeric values here are what obj
	/// stores.
	/// </summary>
	public enum SsmtpSensitivities{
		esUnspecified = 0,
		esPersonal = 1,
		esPrivate = 2,
		esCompanyConfidential = 3
	}
	/// <summary>
	/// Cast to and from int in the Importance property. The default miUnspecified (0) matches the 0
	/// the constructor passes in.
	/// </summary>
	public enum SsmtpImportances{
		miUnspecified = 0,
		miNormal = 1,
		miHigh = 2,
		miLow = 3
	}
	/// <summary>
	/// Cast to and from int in the Priority property. The default epUnspecified (0) matches the
	/// value the constructor sets.
	/// </summary>
	public enum SsmtpPriorities{
		epUnspecified = 0,
		epVeryUrgent = 1,
		epNormal = 2,
		epNonUrgent = 3
	}


	///<summary>						
	///	The Ssmtp component is used to send and queue email messages through an SMTP provider.	
	///</summary>
	[DefaultEvent("OnTransfer")]
    [System.ComponentModel.LicenseProviderAttribute(typeof(SsmtpExtraValues))]
    public class Ssmtp : System.ComponentModel.Component, nsoftware.core.ipm80fp
	{
		#region Public Instance Attributes
		/// <summary>
		/// The single object behind every property, method and event in this class. It is created
		/// in the constructor and disposed in MyDispose, so nothing here can be used after Dispose.
		/// </summary>
		internal nsoftware.core.ipm80ii obj;
		/// <summary>
		/// Runtime license key. The constructor sets it, or the RuntimeLicense setter does, or the
		/// getter fills it in lazily. Public methods pass it along when rtk_pass is still false.
		/// </summary>
		private string rtk;
		/// <summary>
		/// License returned by LicenseManager.Validate in the constructor's default branch.
		/// MyDispose releases it once and sets it to null.
		/// </summary>
		private License lob;
		/// <summary>
		/// Optional control used to marshal event handlers; null means handlers run on whatever
		/// thread obj calls back on.
		/// </summary>
		private System.Windows.Forms.Control invoker;
                public delegate void OnConnectionStatusHandler(object sender, SsmtpConnectionStatusEventArgs e);
                [Description("Fired to indicate changes in connection state.")]
                public event OnConnectionStatusHandler OnConnectionStatus;
                public delegate void OnEndTransferHandler(object sender, SsmtpEndTransferEventArgs e);
                [Description("Fired when the message text completes transferring.")]
                public event OnEndTransferHandler OnEndTransfer;
                public delegate void OnErrorHandler(object sender, SsmtpErrorEventArgs e);
                [Description("Information about errors during data delivery.")]
                public event OnErrorHandler OnError;
                public delegate void OnExpandHandler(object sender, SsmtpExpandEventArgs e);
                [Description("Fired for every email address returned by the server when the Expand method is called.")]
                public event OnExpandHandler OnExpand;
		public delegate void OnPITrailHandler(object sender, SsmtpPITrailEventArgs e);
		[Description("Traces the commands sent to the mail server, and the respective replies.")]
		public event OnPITrailHandler OnPITrail;
                public delegate void OnStartTransferHandler(object sender, SsmtpStartTransferEventArgs e);
                [Description("Fired when the message text starts transferring.")]
                public event OnStartTransferHandler OnStartTransfer;
                public delegate void OnTransferHandler(object sender, SsmtpTransferEventArgs e);
                [Description("Fired while the message text gets transferred to MailServer.")]
                public event OnTransferHandler OnTransfer;
		#endregion
		
		/// <summary>
		/// All three short constructors delegate to the two-argument constructor. A null container
		/// or null key selects that constructor's other branches.
		/// </summary>
		public Ssmtp() : this(null, null) { }
		public Ssmtp(string rtk) : this(null, rtk) { }
		public Ssmtp(IContainer container) : this(container, null) { }
		#pragma warning disable 414
		/// <summary>
		/// Becomes true once licensing is settled. Each public method checks it first, so the key
		/// step runs at most once per instance after construction.
		/// </summary>
		private bool rtk_pass = false;

		/// <summary>
		/// Always returns null as written, so GetHttpContext also yields null.
		/// </summary>
		private static Object GetHttpContextBase() {
		   return null; 
		}

		/// <summary>
		/// Any exception from GetHttpContextBase is caught and treated as null, so the caller only
		/// has to test for null.
		/// </summary>
		private static Object GetHttpContext() {
			try {
				return GetHttpContextBase();
			} catch {
				return null;
			}
		}

		/// <summary>
		/// Order matters: the component is added to the container first, then obj is created and
		/// loaded with defaults, and only then is licensing settled. Licensing is settled in this
		/// order: an ipm80h4.a() check, an explicit key, and finally LicenseManager.
		/// </summary>
		public Ssmtp(IContainer container, string rtk)
		{
			// Adding to the container ties this component's Dispose to the container's lifetime,
			// as usual for System.ComponentModel components.
			if(container != null)
				container.Add(this);
			try{
				// Passing this twice makes the component both the owner and the ipm80dr callback
				// sink, which is how the event forwarders below get called.
				obj = new nsoftware.core.ipm80ii(this, this);
				
					// Each call that follows is the same obj setter that a public property uses,
					// given that property's DefaultValue. For example, b8(0) is AuthMechanism's
					// amUserPassword, b("3DES") is EncryptingAlgorithm, a("SHA1") is
					// SigningAlgorithm and bd(60) is Timeout. obj therefore starts in the state
					// the designer attributes describe.
					obj.b8(0);
				
					obj.m("");
				
					obj.aa("");
				
					obj.ae("");
				
					obj.b("3DES");
				
					obj.s("");
				
					obj.o(0);
				
					obj.b(true);
				
					obj.a(false);
				
					obj.q("");
				
					obj.d("");
				
					obj.i(0);
				
					obj.af("");
				
					obj.u("");
				
					obj.w("");
				
					obj.t("");
				
					obj.j(0);
				
					obj.a("SHA1");
				
					obj.ah("");
				
					obj.bd(60);
				
			}catch(nsoftware.core.ipm80o  e){}
			// If this check passes, no key is stored and rtk_pass is set immediately, so later
			// method calls skip the key step entirely.
			if (nsoftware.core.ipm80h4.a()) {
				rtk_pass = true;
			} else {
				// An explicit key is stored in rtk and passed to ipm80bn.a with the constant 23
				// and this type, the same call every public method makes when rtk_pass is false.
				if (rtk != null) {
					this.rtk = rtk;
					nsoftware.core.ipm80bn.a(23, typeof(Ssmtp), rtk);
					rtk_pass = true;
				} else {
					// GetHttpContext returns null in this code, so this condition is false and the
					// outer else with LicenseManager.Validate is the branch that runs.
					if ((GetHttpContext() != null) &&(LicenseManager.CurrentContext.UsageMode == LicenseUsageMode.Runtime)) {
						// Locking on the LicenseManager type serializes the temporary swap of
						// LicenseManager.CurrentContext across threads. The finally block restores
						// the saved context even if validation throws.
						lock (typeof(LicenseManager)) {
							LicenseContext _ctx = LicenseManager.CurrentContext;
							try {
								LicenseManager.CurrentContext = new nsoftware.core.ipm80go();
								LicenseManager.LockContext(licenseManagerLock);
								LicenseManager.Validate(typeof(Ssmtp), this);
							} catch (Exception) {
							} finally {
								LicenseManager.UnlockContext(licenseManagerLock);
								LicenseManager.CurrentContext = _ctx;
							}
						}
					} else { 
						// Validate throws LicenseException when no valid license is found, so
						// construction fails here rather than on first use; the returned license
						// is kept for disposal.
						lob = LicenseManager.Validate(typeof(Ssmtp), this);
					}
				}
			}
		}

		/// <summary>
		/// lob is cleared after disposal so a second call does not dispose it again; obj is
		/// disposed on every call.
		/// </summary>
		private void MyDispose()
		{
			if (lob != null) {
				lob.Dispose();
				lob = null;
			}
			obj.Dispose();
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Browsable(false)]
		[Category("SSMTP")]
		[DefaultValue("")]
		[Description("Runtime license key (derived automatically from the development license).")]
		public string RuntimeLicense
		{
			// A non-empty stored key is returned as is. Otherwise the key is fetched from
			// ipm80bn.a with constant 23, and any exception is swallowed. A null result is shown
			// as "", so the getter never returns null.
			get { 
			   if (!(rtk == null || rtk.Length <= 0)) return rtk;
			   else { 
				 try {
					int len = 0;	rtk = nsoftware.core.ipm80bn.a(23, typeof(Ssmtp), ref len);
				 } catch (Exception) {
				 }
				 return rtk == null? "" : rtk; 
			   }
			}
			// Null or "" leaves the stored key unchanged. Any other value is stored, so "ABC"
			// replaces the key.
			set {
			   if (!(value == null || value.Length <= 0)) rtk = value;
			   // "-" first passes the non-empty test and is stored, then is cleared to null here,
			   // so setting "-" is the way to forget a key and let the getter fetch one again.
			   if (value == "-") rtk = null;
			}	
		}

		#region Protected Instance Methods
		/// <summary>
		/// MyDispose runs in try and the base disposal in finally, so the component is still
		/// removed from its container and raises Disposed even if disposing obj throws.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			try {
			    MyDispose();
			} finally {
			    base.Dispose(disposing);
			}
		}
		#endregion

		#region Public Instance Properties
		[ParenthesizePropertyName(true)]
		[Description("Information about the component. Click to visit the product web page.")]
		[DefaultValue("IP*Works! S/MIME V8 - www.nsoftware.com")]
		[Editor(typeof(nsoftware.IPWorksSMIME.AboutSsmtpTypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
		public string About
		{
			// Fixed text; the setter discards its value so the designer can show the property
			// without it ever changing.
			get { return "IP*Works! S/MIME V8 [Build 4121]"; }
			set {}
		}


		[Browsable(true)]
		[DefaultValue(null)]
		[Description("If set to a valid Control, all event calls are synchronized through it.")]
		public System.Windows.Forms.Control InvokeThrough
		{
			get {return this.invoker;}
			set {this.invoker = value;}
		}


		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("Gets or sets an object that can be used to synchronize access to this component.")]
		public object SyncRoot
		{
			// Both accessors go straight to obj, so the lock object lives in obj and not in this
			// wrapper. The setter reaches it through the ipm80h4 interface.
			get { return obj.dw(); }
			set { ((nsoftware.core.ipm80h4)obj).f(value); }
		}

		/// <summary>
		/// ipm80dr callback for connection status. This and the six forwarders below share one
		/// pattern. Nothing is built if no handler is attached. With InvokeThrough set and a thread
		/// switch needed, the handler is posted with BeginInvoke and this thread waits for it;
		/// otherwise the handler runs directly.
		/// </summary>
		void nsoftware.core.ipm80dr.a(string connectionEvent, int statusCode, string description)
		{
			if (OnConnectionStatus != null) {
				SsmtpConnectionStatusEventArgs e = new SsmtpConnectionStatusEventArgs();
				e._ConnectionEvent = connectionEvent;
				e._StatusCode = statusCode;
				e._Description = description;
				try {
					// lock(this) lets only one marshalled event at a time wait on the control, so
					// two worker threads cannot interleave their waits.
					if (invoker != null && invoker.InvokeRequired) {
						lock(this) {
							IAsyncResult async = invoker.BeginInvoke(OnConnectionStatus, new object[] {this, e} );
							// The loop polls IsCompleted, calling ipm80gg.a(this, 10) between
							// checks, instead of blocking on the wait handle; EndInvoke afterwards
							// rethrows any exception the handler raised on the UI thread.
							while (!async.IsCompleted) { nsoftware.core.ipm80gg.a(this, 10); }
							invoker.EndInvoke(async);
						}
					} else {
						OnConnectionStatus(this, e);
					}
				} catch (Exception exc) {
					// Any handler exception is wrapped with code -1 and the prefix "External
					// application error: ". With exc.Message "boom" the description becomes
					// "External application error: boom". OnError is raised directly on this
					// thread, not via InvokeThrough, and the wrapper is then handed to obj through
					// ipm80h4.d.
					nsoftware.core.ipm80o ex = new nsoftware.core.ipm80o(exc, -1, "External application error: " + exc.Message);
					if (OnError != null) {
						SsmtpErrorEventArgs ef = new SsmtpErrorEventArgs();
						ef._ErrorCode = ex.a();
						ef._Description = ex.b();
						OnError(this, ef);
					}
					((nsoftware.core.ipm80h4)obj).d(ex);
				}
			};
		}

		/// <summary>
		/// Forwards the end-of-transfer callback; the direction integer is passed through
		/// untouched.
		/// </summary>
		void nsoftware.core.ipm80dr.b(int direction)
		{
			if (OnEndTransfer != null) {
				SsmtpEndTransferEventArgs e = new SsmtpEndTransferEventArgs();
				e._Direction = direction;
				try {
					if (invoker != null && invoker.InvokeRequired) {
						lock(this) {
							IAsyncResult async = invoker.BeginInvoke(OnEndTransfer, new object[] {this, e} );
							while (!async.IsCompleted) { nsoftware.core.ipm80gg.a(this, 10); }
							invoker.EndInvoke(async);
						}
					} else {
						OnEndTransfer(this, e);
					}
				} catch (Exception exc) {
					nsoftware.core.ipm80o ex = new nsoftware.core.ipm80o(exc, -1, "External application error: " + exc.Message);
					if (OnError != null) {
						SsmtpErrorEventArgs ef = new SsmtpErrorEventArgs();
						ef._ErrorCode = ex.a();
						ef._Description = ex.b();
						OnError(this, ef);
					}
					((nsoftware.core.ipm80h4)obj).d(ex);
				}
			};
		}

		/// <summary>
		/// Forwards errors reported by obj. Unlike the other forwarders, a throwing OnError handler
		/// does not raise OnError again; it goes only to obj, which avoids recursion.
		/// </summary>
		void nsoftware.core.ipm80dr.b(int errorCode, string description)
		{
			if (OnError != null) {
				SsmtpErrorEventArgs e = new SsmtpErrorEventArgs();
				e._ErrorCode = errorCode;
				e._Description = description;
				try {
					if (invoker != null && invoker.InvokeRequired) {
						lock(this) {
							IAsyncResult async = invoker.BeginInvoke(OnError, new object[] {this, e} );
							while (!async.IsCompleted) { nsoftware.core.ipm80gg.a(this, 10); }
							invoker.EndInvoke(async);
						}
					} else {
						OnError(this, e);
					}
				} catch (Exception exc) {
					// Built with the same code -1 and prefix as the other forwarders, but only
					// passed to obj.
					nsoftware.core.ipm80o ex = new nsoftware.core.ipm80o(exc, -1, "External application error: " + exc.Message);
					((nsoftware.core.ipm80h4)obj).d(ex);
				}
			};
		}

		/// <summary>
		/// Called once per address the server returns, so a handler sees each address separately.
		/// </summary>
		void nsoftware.core.ipm80dr.a(string address)
		{
			if (OnExpand != null) {
				SsmtpExpandEventArgs e = new SsmtpExpandEventArgs();
				e._Address = address;
				try {
					if (invoker != null && invoker.InvokeRequired) {
						lock(this) {
							IAsyncResult async = invoker.BeginInvoke(OnExpand, new object[] {this, e} );
							while (!async.IsCompleted) { nsoftware.core.ipm80gg.a(this, 10); }
							invoker.EndInvoke(async);
						}
					} else {
						OnExpand(this, e);
					}
				} catch (Exception exc) {
					nsoftware.core.ipm80o ex = new nsoftware.core.ipm80o(exc, -1, "External application error: " + exc.Message);
					if (OnError != null) {
						SsmtpErrorEventArgs ef = new SsmtpErrorEventArgs();
						ef._ErrorCode = ex.a();
						ef._Description = ex.b();
						OnError(this, ef);
					}
					((nsoftware.core.ipm80h4)obj).d(ex);
				}
			};
		}

		/// <summary>
		/// Forwards one protocol trace line. Handlers run synchronously with obj's processing, so a
		/// slow handler here delays each command.
		/// </summary>
		void nsoftware.core.ipm80dr.a(int direction, string message)
		{
			if (OnPITrail != null) {
				SsmtpPITrailEventArgs e = new SsmtpPITrailEventArgs();
				e._Direction = direction;
				e._Message = message;
				try {
					if (invoker != null && invoker.InvokeRequired) {
						lock(this) {
							IAsyncResult async = invoker.BeginInvoke(OnPITrail, new object[] {this, e} );
							while (!async.IsCompleted) { nsoftware.core.ipm80gg.a(this, 10); }
							invoker.EndInvoke(async);
						}
					} else {
						OnPITrail(this, e);
					}
				} catch (Exception exc) {
					nsoftware.core.ipm80o ex = new nsoftware.core.ipm80o(exc, -1, "External application error: " + exc.Message);
					if (OnError != null) {
						SsmtpErrorEventArgs ef = new SsmtpErrorEventArgs();
						ef._ErrorCode = ex.a();
						ef._Description = ex.b();
						OnError(this, ef);
					}
					((nsoftware.core.ipm80h4)obj).d(ex);
				}
			};
		}

		/// <summary>
		/// Start-of-transfer forwarder; it pairs with the b(int) end-of-transfer callback above,
		/// and Transfer callbacks arrive in between.
		/// </summary>
		void nsoftware.core.ipm80dr.a(int direction)
		{
			if (OnStartTransfer != null) {
				SsmtpStartTransferEventArgs e = new SsmtpStartTransferEventArgs();
				e._Direction = direction;
				try {
					if (invoker != null && invoker.InvokeRequired) {
						lock(this) {
							IAsyncResult async = invoker.BeginInvoke(OnStartTransfer, new object[] {this, e} );
							while (!async.IsCompleted) { nsoftware.core.ipm80gg.a(this, 10); }
							invoker.EndInvoke(async);
						}
					} else {
						OnStartTransfer(this, e);
					}
				} catch (Exception exc) {
					nsoftware.core.ipm80o ex = new nsoftware.core.ipm80o(exc, -1, "External application error: " + exc.Message);
					if (OnError != null) {
						SsmtpErrorEventArgs ef = new SsmtpErrorEventArgs();
						ef._ErrorCode = ex.a();
						ef._Description = ex.b();
						OnError(this, ef);
					}
					((nsoftware.core.ipm80h4)obj).d(ex);
				}
			};
		}

		/// <summary>
		/// Progress forwarder. Because each call waits for the handler, even through InvokeThrough,
		/// a long handler throttles the transfer itself.
		/// </summary>
		void nsoftware.core.ipm80dr.a(int direction, long bytesTransferred, int percentDone)
		{
			if (OnTransfer != null) {
				SsmtpTransferEventArgs e = new SsmtpTransferEventArgs();
				e._Direction = direction;
				e._BytesTransferred = bytesTransferred;
				e._PercentDone = percentDone;
				try {
					if (invoker != null && invoker.InvokeRequired) {
						lock(this) {
							IAsyncResult async = invoker.BeginInvoke(OnTransfer, new object[] {this, e} );
							while (!async.IsCompleted) { nsoftware.core.ipm80gg.a(this, 10); }
							invoker.EndInvoke(async);
						}
					} else {
						OnTransfer(this, e);
					}
				} catch (Exception exc) {
					nsoftware.core.ipm80o ex = new nsoftware.core.ipm80o(exc, -1, "External application error: " + exc.Message);
					if (OnError != null) {
						SsmtpErrorEventArgs ef = new SsmtpErrorEventArgs();
						ef._ErrorCode = ex.a();
						ef._Description = ex.b();
						OnError(this, ef);
					}
					((nsoftware.core.ipm80h4)obj).d(ex);
				}
			};
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category("SSMTP")]
		[Browsable(true)]
		[Description("The current selected certificate.")]
		[Editor(typeof(nsoftware.IPWorksSMIME.CertificateUITypeEditor), typeof(UITypeEditor))]
		public Certificate Certificate
		{
			get {
				// A new Certificate wrapper is built on each read, so two reads give distinct
				// objects over the same ipm80d2; null from obj reads as null.
				nsoftware.core.ipm80d2 tmpne = obj.e();
				return tmpne != null ? new Certificate(tmpne) : null;
			}
			set {
				try {
					// Null clears the certificate by passing null to obj; otherwise the unwrapped
					// inner object is passed, so later changes to that object reach obj.
					obj.a(value != null ? value.Unwrap() : null);

				}catch(nsoftware.core.ipm80o  e){throw new IPWorksSMIMESsmtpException(e);}
			}
		}

		/// <summary>
		/// Designer serialization hook for Certificate. It reads the property, so it returns false
		/// exactly when obj holds no certificate.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		private bool ShouldSerializeCertificate()
		{
			return !(this.Certificate == null);
		}
				[Category("SSMTP")]
		[Browsable(true)]
		[Description("A set of properties related to firewall access.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Firewall Firewall
		{
			get {
				// Like Certificate, each read wraps whatever obj returns in a new Firewall, and
				// null stays null. The setter reaches obj through the ipm80fk interface.
				nsoftware.core.ipm80a9 tmpne = obj.c7();
				return tmpne != null ? new Firewall(tmpne) : null;
			}
			set {
				try {
					((nsoftware.core.ipm80fk)obj).a(value != null ? value.Unwrap() : null);

				}catch(nsoftware.core.ipm80o  e){throw new IPWorksSMIMESsmtpException(e);}
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		private bool ShouldSerializeFirewall()
		{
			return !(this.Firewall == null);
		}
				[Category("SSMTP")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Collection of RFC822-encoded headers of the message.")]
		public HeaderList MessageHeaders
		{
			get {
								// A new HeaderList over obj.ax() on each read, with true as the
								// second argument; MessageRecipients passes false.
								return new HeaderList(obj.ax(), true);
							}
		}
		
		[Category("SSMTP")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description("The collection of recipients of the message.")]
		public MessageRecipientList MessageRecipients
		{
			get {
				// No setter: recipients change through the returned list, which is built over
				// obj.z() on each read.
				return new MessageRecipientList(obj.z(), false);
			}
		}
		
		[Category("SSMTP")]
		[Browsable(false)]
		[DefaultValue(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("A switch allowing the component to use ESMTP features (SMTP extensions).")]
		public bool AllowExtensions
		{
			get { return obj.a4(); }
			set {
				try {
					obj.e(value);
				}catch(nsoftware.core.ipm80o  e){throw new IPWorksSMIMESsmtpException(e);}
			}
		}
		
		[Category("SSMTP")]
		[Browsable(true)]
		[DefaultValue(SsmtpAuthMechanisms.amUserPassword)]
		[Description("Used when connecting to the mail server.")]
		public SsmtpAuthMechanisms AuthMechanism
		{
			// The integer from obj is cast without a range check, so the getter returns whatever
			// obj holds, named or not.
			get { return (SsmtpAuthMechanisms) obj.b5(); }
			set {
				try {
					
										obj.b8((int) value);
								
				}catch(nsoftware.core.ipm80o  e){throw new IPWorksSMIMESsmtpException(e);}
			}
		}

		[Browsable(true)]
		[Category("SSMTP")]
		[DefaultValue("")]
		[Description("A comma separated list of addresses for blind carbon copies (optional).")]
		public string BCc
		{
			get { return obj.bd(); }
			set {
				try {
					obj.m(value);
				}catch(nsoftware.core.ipm80o  e){throw new IPWorksSMIMESsmtpException(e);}
			}
		}
		
		[Browsable(true)]
		[Category("SSMTP")]
		[DefaultValue("")]
		[Description("A comma separated list of addresses for carbon copies (optional).")]
		public string Cc
		{
			get { return obj.ak(); }
			set {
				try {
					obj.aa(value);
				}catch(nsoftware.core.ipm80o  e){throw new IPWorksSMIMESsmtpException(e);}
			}
		}
		
		[Browsable(false)]
		[Category("SSMTP")]
		[DefaultValue("")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("Used to send additional commands directly to the server.")]
		public string Command
		{
			// Reads always return "". The value is only sent to obj, so it cannot be read back.
			get { return ""; }
			set {
				try {
					
										// This passes a string, so overload resolution picks a
										// different obj.o from the int one the Importance setter
										// calls. The same name is reused for several properties:
										// obj.a takes a bool for IncludeChain, a string for
										// SigningAlgorithm and a byte[] in AddRecipientCert.
										obj.o(value);
								
				}catch(nsoftware.core.ipm80o  e){throw new IPWorksSMIMESsmtpException(e);}
			}
		}
		
		[Browsable(false)]
		[Category("SSMTP")]
		[DefaultValue(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("Shows whether the component is connected.")]
		public bool Connected
		{
			get { return obj.cv(); }
			set {
				try {
					((nsoftware.core.ipm80fk)obj).k(value);
				}catch(nsoftware.core.ipm80o  e){throw new IPWorksSMIMESsmtpException(e);}
			}
		}
		
		[Browsable(true)]
		[Category("SSMTP")]
		[DefaultValue("")]
		[Description("Email address to send to which to send a delivery notification.")]
		public string DeliveryNotificationTo
		{
			get { return obj.ag(); }
			set {
				try {
					obj.ae(value);
				}catch(nsoftware.core.ipm80o  e){throw new IPWorksSMIMESsmtpException(e);}
			}
		}
		
		[Browsable(true)]
		[Category("SSMTP")]
		[DefaultValue("3DES")]
		[Description("Textual description of the encrypting algorithm.")]
		public string EncryptingAlgorithm
		{
			get { return obj.g(); }
			set {
				try {
					obj.b(value);
				}catch(nsoftware.core.ipm80o  e){throw new IPWorksSMIMESsmtpException(e);}
			}
		}
		
		[Browsable(true)]
		[Category("SSMTP")]
		[DefaultValue("")]
		[Description("The email address of the sender (required).")]
		public string From
		{
			// Getters and setters here do not pair by name. From reads obj.ae() but writes obj.s,
			// while obj.ae(string) is DeliveryNotificationTo's setter. Check each accessor
			// individually before changing one.
			get { return obj.ae(); }
			set {
				try {
					obj.s(value);
				}catch(nsoftware.core.ipm80o  e){throw new IPWorksSMIMESsmtpException(e);}
			}
		}
		
		[Browsable(true)]
		[Category("SSMTP")]
		[DefaultValue(true)]
		[ReadOnly(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("The current status of the component.")]
		public bool Idle
		{
			// Read-only; it is not backed by any field here, so its value reflects obj at the
			// moment of the call.
			get { return obj.n(); }
		}
		
		[Browsable(true)]
		[Category("SSMTP")]
		[DefaultValue(SsmtpImportances.miUnspecified)]
		[Description("Importance of the mail message (optional).")]
		public SsmtpImportances Importance
		{
			get { return (SsmtpImportances) obj.aj(); }
			set {
				try {
					
										obj.o((int) value);
								
				}catch(nsoftware.core.ipm80o  e){throw new IPWorksSMIMESsmtpException(e);}
			}
		}
		
		[Browsable(true)]
		[Category("SSMTP")]
		[DefaultValue(true)]
		[Description("Specifies whether to include the signer's certificate with the signed message.")]
		public bool IncludeCertificate
		{
			get { return obj.h(); }
			set {
				try {
					obj.b(value);
				}catch(nsoftware.core.ipm80o  e){throw new IPWorksSMIMESsmtpException(e);}
			}
		}
		
		[Browsable(true)]
		[Category("SSMTP")]
		[DefaultValue(false)]
		[Description("Specifies whether to include the signer's certificate chain with the signed message.")]
		public bool IncludeChain
		{
			get { return obj.a(); }
			set {
				try {
					obj.a(value);
				}catch(nsoftware.core.ipm80o  e){throw new IPWorksSMIMESsmtpException(e);}
			}
		}
		
		[Browsable(true)]
		[Category("SSMTP")]
		[DefaultValue("")]
		[ReadOnly(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("The last reply from the server.")]
		public string LastReply
		{
			// Read-only and computed by obj; the unrelated obj.b8(int) is the AuthMechanism
			// setter.
			get { return obj.b8(); }
		}
		
		[Browsable(true)]
		[Category("SSMTP")]
		[DefaultValue("")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("The name of the local host or user-assigned IP interface through which connections are initiated or accepted.")]
		public string LocalHost
		{
			get { return obj.c0(); }
			set {
				try {
					obj.an(value);
				}catch(nsoftware.core.ipm80o  e){throw new IPWorksSMIMESsmtpException(e);}
			}
		}
		
		[Browsable(false)]
		[Category("SSMTP")]
		[DefaultValue(25)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("The server port for SMTP (default 25).")]
		public int MailPort
		{
			get { return obj.ac(); }
			set {
				try {
					obj.n(value);
				}catch(nsoftware.core.ipm80o  e){throw new IPWorksSMIMESsmtpException(e);}
			}
		}
		
		[Browsable(true)]
		[Category("SSMTP")]
		[DefaultValue("")]
		[Description("The name or address of a mail server (mail relay).")]
		public string MailServer
		{
			get { return obj.af(); }
			set {
				try {
					obj.q(value);
				}catch(nsoftware.core.ipm80o  e){throw new IPWorksSMIMESsmtpException(e);}
			}
		}
		
		[Browsable(false)]
		[Category("SSMTP")]
		[DefaultValue("*")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("Date of the mail message (optional).")]
		public string MessageDate
		{
			get { return obj.bb(); }
			set {
				try {
					obj.r(value);
				}catch(nsoftware.core.ipm80o  e){throw new IPWorksSMIMESsmtpException(e);}
			}
		}
		
		[Browsable(true)]
		[Category("SSMTP")]
		[DefaultValue("")]
		[ReadOnly(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("String representation of RFC822-encoded headers of the message.")]
		public string MessageHeadersString
		{
			get { return obj.ab(); }
		}
		
		[Browsable(false)]
		[Category("SSMTP")]
		[DefaultValue("*")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("The Message Identifier for the message.")]
		public string MessageId
		{
			get { return obj.at(); }
			set {
				try {
					obj.ag(value);
				}catch(nsoftware.core.ipm80o  e){throw new IPWorksSMIMESsmtpException(e);}
			}
		}
		
		[Browsable(true)]
		[Category("SSMTP")]
		[DefaultValue("")]
		[Description("The full text of the message to send (without headers).")]
		public string MessageText
		{
			get { return obj.i(); }
			set {
				try {
					obj.d(value);
				}catch(nsoftware.core.ipm80o  e){throw new IPWorksSMIMESsmtpException(e);}
			}
		}
		
		[Browsable(false)]
		[Category("SSMTP")]
		[DefaultValue("")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("An RFC 822 compliant string consisting of extra headers.")]
		public string OtherHeaders
		{
			get { return obj.ce(); }
			set {
				try {
					obj.ac(value);
				}catch(nsoftware.core.ipm80o  e){throw new IPWorksSMIMESsmtpException(e);}
			}
		}
		
		[Browsable(false)]
		[Category("SSMTP")]
		[DefaultValue("")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("A password for logon to the MailServer.")]
		public string Password
		{
			get { return obj.am(); }
			set {
				try {
					obj.x(value);
				}catch(nsoftware.core.ipm80o  e){throw new IPWorksSMIMESsmtpException(e);}
			}
		}
		
		[Browsable(true)]
		[Category("SSMTP")]
		[DefaultValue(SsmtpPriorities.epUnspecified)]
		[Description("Priority of the mail message (optional).")]
		public SsmtpPriorities Priority
		{
			get { return (SsmtpPriorities) obj.ai(); }
			set {
				try {
					
										obj.i((int) value);
								
				}catch(nsoftware.core.ipm80o  e){throw new IPWorksSMIMESsmtpException(e);}
			}
		}
		
		[Browsable(true)]
		[Category("SSMTP")]
		[DefaultValue("")]
		[Description("Email address to send a read receipt to.")]
		public string ReadReceiptTo
		{
			get { return obj.ap(); }
			set {
				try {
					obj.af(value);
				}catch(nsoftware.core.ipm80o  e){throw new IPWorksSMIMESsmtpException(e);}
			}
		}
		
		[Browsable(true)]
		[Category("SSMTP")]
		[DefaultValue("")]
		[Description("A mail address to which to reply (optional).")]
		public string ReplyTo
		{
			get { return obj.a9(); }
			set {
				try {
					obj.u(value);
				}catch(nsoftware.core.ipm80o  e){throw new IPWorksSMIMESsmtpException(e);}
			}
		}
		
		[Browsable(true)]
		[Category("SSMTP")]
		[DefaultValue("")]
		[Description("Sets the Return-Path to be used for sending email.")]
		public string ReturnPath
		{
			get { return obj.aq(); }
			set {
				try {
					obj.w(value);
				}catch(nsoftware.core.ipm80o  e){throw new IPWorksSMIMESsmtpException(e);}
			}
		}
		
		[Browsable(true)]
		[Category("SSMTP")]
		[DefaultValue("")]
		[Description("A comma separated list of addresses for destinations (required).")]
		public string SendTo
		{
			get { return obj.ah(); }
			set {
				try {
					obj.t(value);
				}catch(nsoftware.core.ipm80o  e){throw new IPWorksSMIMESsmtpException(e);}
			}
		}
		
		[Browsable(true)]
		[Category("SSMTP")]
		[DefaultValue(SsmtpSensitivities.esUnspecified)]
		[Description("Sensitivity of the mail message (optional).")]
		public SsmtpSensitivities Sensitivity
		{
			get { return (SsmtpSensitivities) obj.an(); }
			set {
				try {
					
										obj.j((int) value);
								
				}catch(nsoftware.core.ipm80o  e){throw new IPWorksSMIMESsmtpException(e);}
			}
		}
		
		[Browsable(true)]
		[Category("SSMTP")]
		[DefaultValue("SHA1")]
		[Description("Textual description of the signature hash algorithm.")]
		public string SigningAlgorithm
		{
			get { return obj.d(); }
			set {
				try {
					obj.a(value);
				}catch(nsoftware.core.ipm80o  e){throw new IPWorksSMIMESsmtpException(e);}
			}
		}
		
		[Browsable(true)]
		[Category("SSMTP")]
		[DefaultValue("")]
		[Description("The subject of the mail message (optional).")]
		public string Subject
		{
			// as is a C# keyword, so the member is written @as.
			get { return obj.@as(); }
			set {
				try {
					obj.ah(value);
				}catch(nsoftware.core.ipm80o  e){throw new IPWorksSMIMESsmtpException(e);}
			}
		}
		
		[Browsable(true)]
		[Category("SSMTP")]
		[DefaultValue(60)]
		[Description("A timeout for the component.")]
		public int Timeout
		{
			get { return obj.di(); }
			set {
				try {
					obj.bd(value);
				}catch(nsoftware.core.ipm80o  e){throw new IPWorksSMIMESsmtpException(e);}
			}
		}
		
		[Browsable(false)]
		[Category("SSMTP")]
		[DefaultValue("")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("A user identifier to login as in the MailServer.")]
		public string User
		{
			get { return obj.au(); }
			set {
				try {
					obj.p(value);
				}catch(nsoftware.core.ipm80o  e){throw new IPWorksSMIMESsmtpException(e);}
			}
		}
		#endregion
		
		#region Public Instance Methods
		/// <summary>
		///	Adds a recipient certificate to the component. This should be repeated for each recipient of the message.  
		/// </summary>
		public void AddRecipientCert(byte[] certEncoded) {
			// Every public method starts this way. If licensing was not settled, the stored key,
			// which may be null, goes to ipm80bn.a and rtk_pass is set, so the call runs at most
			// once. The try then converts only ipm80o into IPWorksSMIMESsmtpException; other
			// exception types pass through unchanged.
			if (! rtk_pass) { nsoftware.core.ipm80bn.a(23, typeof(Ssmtp), rtk); rtk_pass = true; }
			try {
				 obj.a(certEncoded);
			}
			catch(nsoftware.core.ipm80o e){ throw new IPWorksSMIMESsmtpException(e); }
		}
		
		/// <summary>
		///	Sets or retrieves a configuration setting. 
		/// </summary>
		public string Config(string configurationString) {
			if (! rtk_pass) { nsoftware.core.ipm80bn.a(23, typeof(Ssmtp), rtk); rtk_pass = true; }
			try {
				// The string from obj is returned as is; this wrapper gives no distinction between
				// reading and setting a configuration entry.
				return  obj.ar(configurationString);
			}
			catch(nsoftware.core.ipm80o e){ throw new IPWorksSMIMESsmtpException(e); }
		}
		
		/// <summary>
		///	Connects to a SMTP server.  
		/// </summary>
		public void Connect() {
			if (! rtk_pass) { nsoftware.core.ipm80bn.a(23, typeof(Ssmtp), rtk); rtk_pass = true; }
			try {
				// Connect and the other methods below run synchronously in obj, so event
				// forwarders fire on the calling thread unless InvokeThrough redirects them.
				obj.bf();
			}
			catch(nsoftware.core.ipm80o e){ throw new IPWorksSMIMESsmtpException(e); }
		}
		
		/// <summary>
		///	Disconnects from a server.  
		/// </summary>
		public void Disconnect() {
			if (! rtk_pass) { nsoftware.core.ipm80bn.a(23, typeof(Ssmtp), rtk); rtk_pass = true; }
			try {
				obj.p();
			}
			catch(nsoftware.core.ipm80o e){ throw new IPWorksSMIMESsmtpException(e); }
		}
		
		/// <summary>
		///	Processes events from the internal event queue. 
		/// </summary>
		public void DoEvents() {
			if (! rtk_pass) { nsoftware.core.ipm80bn.a(23, typeof(Ssmtp), rtk); rtk_pass = true; }
			try {
				 // Forwards to obj.dh. Handlers attached to the events above may run during this
				 // call.
				 obj.dh();
			}
			catch(nsoftware.core.ipm80o e){ throw new IPWorksSMIMESsmtpException(e); }
		}
		
		/// <summary>
		///	Encrypts the message. 
		/// </summary>
		public void Encrypt() {
			if (! rtk_pass) { nsoftware.core.ipm80bn.a(23, typeof(Ssmtp), rtk); rtk_pass = true; }
			try {
				obj.f();
			}
			catch(nsoftware.core.ipm80o e){ throw new IPWorksSMIMESsmtpException(e); }
		}
		
		/// <summary>
		///	Requests that an address be expanded on the mail server. 
		/// </summary>
		/// <remarks>
		///	The EMAIL-ADDRESS will be expanded on the mail server, which can be configured to send all of the destination email addresses back. This fires the OnExpand event once for every email address returned.
		/// </remarks>
		public void Expand(string emailAddress) {
			if (! rtk_pass) { nsoftware.core.ipm80bn.a(23, typeof(Ssmtp), rtk); rtk_pass = true; }
			try {
				// Address results come back through the OnExpand forwarder during this call.
				obj.y(emailAddress);
			}
			catch(nsoftware.core.ipm80o e){ throw new IPWorksSMIMESsmtpException(e); }
		}
		
		/// <summary>
		///	Interrupt any current operations. 
		/// </summary>
		public void Interrupt() {
			if (! rtk_pass) { nsoftware.core.ipm80bn.a(23, typeof(Ssmtp), rtk); rtk_pass = true; }
			try {
				obj.be();
			}
			catch(nsoftware.core.ipm80o e){ throw new IPWorksSMIMESsmtpException(e); }
		}
		
		/// <summary>
		///	If the initial attempt to email fails, call ProcessQueue to retry sending all queued messages in QueueDir. 
		/// </summary>
		public void ProcessQueue(string queueDir) {
			if (! rtk_pass) { nsoftware.core.ipm80bn.a(23, typeof(Ssmtp), rtk); rtk_pass = true; }
			try {
				// The directory string is passed unchanged; obj.ab(string) is a different member
				// from the obj.ab() that MessageHeadersString reads.
				obj.ab(queueDir);
			}
			catch(nsoftware.core.ipm80o e){ throw new IPWorksSMIMESsmtpException(e); }
		}
		
		/// <summary>
		///	Queues the email message. 
		/// </summary>
		/// <remarks>
		///	Queue allows you to save a message for later delivery.
		/// </remarks>
		public string Queue(string queueDir) {
			if (! rtk_pass) { nsoftware.core.ipm80bn.a(23, typeof(Ssmtp), rtk); rtk_pass = true; }
			try {
				// Returns whatever string obj produces for the queued message.
				return  obj.k(queueDir);
			}
			catch(nsoftware.core.ipm80o e){ throw new IPWorksSMIMESsmtpException(e); }
		}
		
		/// <summary>
		///	Clears all headers from MessageHeaders. 
		/// </summary>
		public void ResetHeaders() {
			if (! rtk_pass) { nsoftware.core.ipm80bn.a(23, typeof(Ssmtp), rtk); rtk_pass = true; }
			try {
				obj.aw();
			}
			catch(nsoftware.core.ipm80o e){ throw new IPWorksSMIMESsmtpException(e); }
		}
		
		/// <summary>
		///	Sends the message. 
		/// </summary>
		/// <remarks>
		///	Send sends the message to the server.
		/// </remarks>
		public void Send() {
			if (! rtk_pass) { nsoftware.core.ipm80bn.a(23, typeof(Ssmtp), rtk); rtk_pass = true; }
			try {
				obj.cd();
			}
			catch(nsoftware.core.ipm80o e){ throw new IPWorksSMIMESsmtpException(e); }
		}
		
		/// <summary>
		///	Sends the message to the both the Terminal and an e-mail address.  
		/// </summary>
		public void SendToTerminalAndEmail() {
			if (! rtk_pass) { nsoftware.core.ipm80bn.a(23, typeof(Ssmtp), rtk); rtk_pass = true; }
			try {
				 obj.a0();
			}
			catch(nsoftware.core.ipm80o e){ throw new IPWorksSMIMESsmtpException(e); }
		}
		
		/// <summary>
		///	Sends the message to the terminal. 
		/// </summary>
		public void SendToTerminalOnly() {
			if (! rtk_pass) { nsoftware.core.ipm80bn.a(23, typeof(Ssmtp), rtk); rtk_pass = true; }
			try {
				obj.av();
			}
			catch(nsoftware.core.ipm80o e){ throw new IPWorksSMIMESsmtpException(e); }
		}
		
		/// <summary>
		///	Sends the message to the Terminal or an e-mail address. 
		/// </summary>
		public void SendToTerminalOrEmail() {
			if (! rtk_pass) { nsoftware.core.ipm80bn.a(23, typeof(Ssmtp), rtk); rtk_pass = true; }
			try {
				 obj.al();
			}
			catch(nsoftware.core.ipm80o e){ throw new IPWorksSMIMESsmtpException(e); }
		}
		
		/// <summary>
		///	Sets an input stream containing the message body to be sent. 
		/// </summary>
		public void SetMessageStream(System.IO.Stream messageStream) {
			if (! rtk_pass) { nsoftware.core.ipm80bn.a(23, typeof(Ssmtp), rtk); rtk_pass = true; }
			try {
				// The stream is not read here. It is converted by nsoftware.core.j2cs.ipm80g.a and
				// passed to obj.b, so it has to stay open until obj has used it.
				obj.b(nsoftware.core.j2cs.ipm80g.a(messageStream));
			}
			catch(nsoftware.core.ipm80o e){ throw new IPWorksSMIMESsmtpException(e); }
		}
		
		/// <summary>
		///	Signs the message. 
		/// </summary>
		public void Sign() {
			if (! rtk_pass) { nsoftware.core.ipm80bn.a(23, typeof(Ssmtp), rtk); rtk_pass = true; }
			try {
				// obj.b() with no arguments; the one-argument b overloads are the
				// EncryptingAlgorithm, IncludeCertificate and message-stream setters.
				obj.b();
			}
			catch(nsoftware.core.ipm80o e){ throw new IPWorksSMIMESsmtpException(e); }
		}
		
		/// <summary>
		///	Signs and encrypts the message. 
		/// </summary>
		public void SignAndEncrypt() {
			if (! rtk_pass) { nsoftware.core.ipm80bn.a(23, typeof(Ssmtp), rtk); rtk_pass = true; }
			try {
				// Distinct from calling Sign and then Encrypt: this is a single call to obj.c.
				obj.c();
			}
			catch(nsoftware.core.ipm80o e){ throw new IPWorksSMIMESsmtpException(e); }
		}
		
		/// <summary>
		///	Requests whether or not an email address is valid on the mail server. 
		/// </summary>
		public void Verify(string emailAddress) {
			if (! rtk_pass) { nsoftware.core.ipm80bn.a(23, typeof(Ssmtp), rtk); rtk_pass = true; }
			try {
				obj.v(emailAddress);
			}
			catch(nsoftware.core.ipm80o e){ throw new IPWorksSMIMESsmtpException(e); }
		}
		
		#endregion




		/// <summary>
		/// Static, so every Ssmtp instance shares the same key for LicenseManager.LockContext and
		/// UnlockContext during the constructor's context swap.
		/// </summary>
		private static readonly object licenseManagerLock = new object();
	}

}
