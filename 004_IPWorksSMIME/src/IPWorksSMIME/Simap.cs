/*
 * Exposes a mail client with certificate signing and decryption members as a designer-friendly
 * Component, and forwards nearly all of its state and work to one inner ipm80fv object held in
 * obj. The constructor builds that object, writes property defaults into it through the same
 * setters the public properties use, and then settles licensing, either at once or deferred to the
 * first public method call through rtk_pass. Property setters and public methods turn ipm80o
 * failures into IPWorksSMIMESimapException. The explicit ipm80fb members turn incoming calls into
 * the public events, optionally marshalled onto a Windows Forms control's thread, with handler
 * exceptions reported to OnError and handed back to obj. Dispose releases the license object and
 * then obj.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.CompilerServices;

using nsoftware.core;
using nsoftware.core.j2cs;

namespace nsoftware.IPWorksSMIME {
	// The Simap class.
	[System.ComponentModel.DefaultEvent("OnTransfer")]
	[LicenseProvider(typeof(SimapExtraValues))]
	public class Simap : System.ComponentModel.Component, ipm80h2 { 

		/// <summary>
		/// Inner object behind the properties, methods and events. It is created once in the
		/// constructor, which passes this component as both constructor arguments, and it is
		/// disposed in MyDispose. Every member dereferences it without a null test.
		/// </summary>
		internal ipm80fv obj;
		/// <summary>
		/// Runtime key. It is set from the constructor argument or the RuntimeLicense setter,
		/// filled lazily by the RuntimeLicense getter, and passed to ipm80bn.a on the first public
		/// method call when the constructor left rtk_pass false.
		/// </summary>
		private string rtk;
		/// <summary>
		/// License object returned by LicenseManager.Validate in the constructor's final branch. It
		/// stays null on every other branch and is disposed and cleared in MyDispose.
		/// </summary>
		private System.ComponentModel.License lob;

        /// <summary>
        /// Key object handed to LicenseManager.LockContext and UnlockContext. While the temporary
        /// context is installed, only a holder of this same object can unlock it.
        /// </summary>
        private static readonly object licenseManagerLock = new object();

        private static object GetHttpContextBase() {
		  return null;
		}

		/// <summary>
		/// Calls GetHttpContextBase and maps any exception to null, so the constructor's branch
		/// test cannot throw from here.
		/// </summary>
		private static object GetHttpContext() {
			try {
				return GetHttpContextBase();
			} catch {
				return null;
			}
		}

		//Default Constructor
		public Simap() : this (null, null) {
		}

		//Initializing Constructor (RuntimeLicense)
		public Simap(string rtk) : this (null, rtk) {
		}

		//Initializing Constructor (Container)
		public Simap(System.ComponentModel.IContainer container) : this (container, null) {
		}

		//Initializing Constructor (RuntimeLicense, Container)
		bool rtk_pass = false;
		/// <summary>
		/// The other three constructors chain here, passing null for whichever argument they lack.
		/// Licensing takes the first branch that matches: ipm80h4.a() returning true, an explicit
		/// rtk, a non-null GetHttpContext() in runtime usage mode, or else a plain
		/// LicenseManager.Validate. That last call throws a LicenseException when validation fails,
		/// which aborts construction.
		/// </summary>
		public Simap(System.ComponentModel.IContainer container, string rtk) {
			// Registering with the container lets the container dispose this component along with
			// its siblings, which runs Dispose(bool) below.
			if (container != null)
				container.Add(this);

			// Each call uses the same setter as a public property: AuthMechanism 0,
			// AutoDecodeParts false, LocalFile "", Mailbox "Inbox", MailServer "", MessageSet "",
			// Password "", SigningAlgorithm "SHA1", SortCriteria "", Timeout 60 and User "". The
			// literal values match those properties' DefaultValue attributes. An ipm80o thrown
			// from any step is caught below, so the remaining steps are skipped but construction
			// continues.
			try {
				// Both constructor arguments are this component instance.
				obj = new ipm80fv(this, this);
				obj.b8(0);
				obj.b(false);
				obj.aj("");
				obj.z("Inbox");
				obj.aa("");
				obj.r("");
				obj.u("");
				obj.a("SHA1");
				obj.x("");
				obj.bd(60);
				obj.ab("");
			}
			catch (ipm80o e) {}
			// When ipm80h4.a() returns true, the license step is marked done here, and neither rtk
			// nor LicenseManager is consulted in this constructor or in later method calls.
			if (ipm80h4.a()) {
				rtk_pass = true;
			}
			else if (rtk != null) {
				// An explicit key is stored so the RuntimeLicense getter returns it, and it is
				// then checked at once through ipm80bn.a. That call sits outside any try, so an
				// exception from it propagates out of the constructor and rtk_pass stays false.
				this.rtk = rtk;
				ipm80bn.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			else if (GetHttpContext() != null && LicenseManager.CurrentContext.UsageMode == LicenseUsageMode.Runtime)
			  lock (typeof(System.ComponentModel.LicenseManager)) {
				// The lock on the LicenseManager type serializes this block with other code
				// locking the same type, because CurrentContext is process-wide. The current
				// context is saved so the finally block can put it back.
				LicenseContext savedLicenseContext = LicenseManager.CurrentContext;
				try {
				  // Validate runs against a freshly installed ipm80go context that is locked for
				  // the duration. Any exception from Validate is discarded, lob stays null and
				  // rtk_pass stays false, so the first public method call still runs the ipm80bn.a
				  // check.
				  LicenseManager.CurrentContext = new ipm80go();
					LicenseManager.LockContext(licenseManagerLock);
					LicenseManager.Validate(typeof(Simap), this);
				}
				catch (Exception) {
				}
				finally {
					// Unlocking has to come first: assigning CurrentContext while the context is
					// locked throws, and only the same licenseManagerLock object can unlock it.
					LicenseManager.UnlockContext(licenseManagerLock);
					LicenseManager.CurrentContext = savedLicenseContext;
				}
			}
			else
				lob = LicenseManager.Validate(typeof(Simap), this);
		}
		/// <summary>
		/// Releases the license before the inner object. lob is nulled so a repeated call does not
		/// dispose it twice, while obj.Dispose runs on every call.
		/// </summary>
		private void MyDispose() {
			if (lob != null) {
				lob.Dispose();
				lob = null;
			}
			obj.Dispose();
		}

/* *************************************************************************** */

		[Description("Runtime license key (derived automatically from the development license).")]
		[DefaultValue("")]
		[Browsable(false)]
		[Category("SIMAP")][DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public string RuntimeLicense {
			// Returns the stored key when it is non-empty. Otherwise it asks ipm80bn.a for one and
			// stores the result in rtk, ignoring any exception so the getter never throws. rtype
			// is only a required ref argument, and its value is not read afterwards. A null result
			// is returned as "".
			get {
				if ((rtk != null) && (rtk.Length > 0))
					return(rtk);
					try {
						int rtype = 0;
						rtk = ipm80bn.a(31, typeof(Simap), ref rtype);
					} catch (Exception e) {}
				return(rtk == null ? "" : rtk);
			}
			// Null and "" leave the key unchanged, any other value replaces it, and "-" clears it.
			// For "-", the first test stores "-" and the second then sets rtk to null, so the next
			// get asks ipm80bn.a again. Assigning here never resets rtk_pass, so a new key only
			// matters if the one-time check has not run yet.
			set {
				if ((value != null) && (value.Length > 0))
					rtk = value;
				if (value == "-")
					rtk = null;
			}
		}
		/// <summary>
		/// base.Dispose sits in a finally, so the Component base still leaves its container and
		/// raises Disposed even when MyDispose throws.
		/// </summary>
		protected override void Dispose(bool disposing) {
			try {
				MyDispose();
			} finally {
				base.Dispose(disposing);
			}
		}

		// The About Property - displays the control's information.
		[DefaultValue("IP*Works! S/MIME V8 - www.componentvendor.example")]
		[Description("Information about the component. Click to visit the product web page.")]
		[Editor(typeof(AboutSimapTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[ParenthesizePropertyName(true)]
		public string About {
			// Returns a fixed build string. The setter discards whatever it is given, so
			// assignments in designer-generated code have no effect.
			get { return "IP*Works! S/MIME V8 [Build 4121]"; }
			set { }
		}

		/// <summary>
		/// Backing delegate for OnConnectionStatus. Each event's add and remove are marked
		/// Synchronized, which for an instance member locks on this instance. The dispatch methods
		/// also lock on this while waiting for a marshalled handler, so subscribing from another
		/// thread waits until that handler call completes.
		/// </summary>
		private OnConnectionStatusHandler onConnectionStatus;
		[Description("Fired to indicate changes in connection state.")]
		public event OnConnectionStatusHandler OnConnectionStatus {
			[MethodImpl(MethodImplOptions.Synchronized)] add { onConnectionStatus += value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { onConnectionStatus -= value; }
		}

		/// <summary>
		/// Backing delegate for OnEndTransfer, read by ipm80fb.b(int).
		/// </summary>
		private OnEndTransferHandler onEndTransfer;
		[Description("Fired when the message or the part data finishes transferring.")]
		public event OnEndTransferHandler OnEndTransfer {
			[MethodImpl(MethodImplOptions.Synchronized)] add { onEndTransfer += value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { onEndTransfer -= value; }
		}

		/// <summary>
		/// Backing delegate for OnError. In this class it is raised only from the catch blocks of
		/// the event dispatch methods, and always directly on the raising thread, never through
		/// InvokeThrough.
		/// </summary>
		private OnErrorHandler onError;
		[Description("Information about errors during data delivery.")]
		public event OnErrorHandler OnError {
			[MethodImpl(MethodImplOptions.Synchronized)] add { onError += value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { onError -= value; }
		}

		/// <summary>
		/// Backing delegate for OnHeader, read by ipm80fb.a(string, string).
		/// </summary>
		private OnHeaderHandler onHeader;
		[Description("Fired every time a header line comes in.")]
		public event OnHeaderHandler OnHeader {
			[MethodImpl(MethodImplOptions.Synchronized)] add { onHeader += value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { onHeader -= value; }
		}

		/// <summary>
		/// Backing delegate for OnMailboxACL, read by the three-string ipm80fb.a overload.
		/// </summary>
		private OnMailboxACLHandler onMailboxACL;
		[Description("Fires for each set of access control rights returned by the server.")]
		public event OnMailboxACLHandler OnMailboxACL {
			[MethodImpl(MethodImplOptions.Synchronized)] add { onMailboxACL += value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { onMailboxACL -= value; }
		}

		/// <summary>
		/// Backing delegate for OnMailboxList. It is read by ipm80fb.b with three strings, which
		/// has the same parameter types as the ACL overload but a different member name.
		/// </summary>
		private OnMailboxListHandler onMailboxList;
		[Description("Fired for each mailbox received through the ListMailboxes and ListSubscribedMailboxes methods.")]
		public event OnMailboxListHandler OnMailboxList {
			[MethodImpl(MethodImplOptions.Synchronized)] add { onMailboxList += value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { onMailboxList -= value; }
		}

		/// <summary>
		/// Backing delegate for OnMessageInfo, read by the six-argument ipm80fb.a overload.
		/// </summary>
		private OnMessageInfoHandler onMessageInfo;
		[Description("Fired with information for the message(s) retrieved by the server.")]
		public event OnMessageInfoHandler OnMessageInfo {
			[MethodImpl(MethodImplOptions.Synchronized)] add { onMessageInfo += value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { onMessageInfo -= value; }
		}

		/// <summary>
		/// Backing delegate for OnMessagePart, read by the seven-argument ipm80fb.a overload.
		/// </summary>
		private OnMessagePartHandler onMessagePart;
		[Description("Fired for each message part when FetchMessageInfo is called.")]
		public event OnMessagePartHandler OnMessagePart {
			[MethodImpl(MethodImplOptions.Synchronized)] add { onMessagePart += value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { onMessagePart -= value; }
		}

		/// <summary>
		/// Backing delegate for OnPITrail, read by ipm80fb.a(int, string).
		/// </summary>
		private OnPITrailHandler onPITrail;
		[Description("Traces the commands sent to the mail server, and the respective replies.")]
		public event OnPITrailHandler OnPITrail {
			[MethodImpl(MethodImplOptions.Synchronized)] add { onPITrail += value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { onPITrail -= value; }
		}

		/// <summary>
		/// Backing delegate for OnStartTransfer, read by ipm80fb.a(int).
		/// </summary>
		private OnStartTransferHandler onStartTransfer;
		[Description("Fired when the message or the part data starts transferring.")]
		public event OnStartTransferHandler OnStartTransfer {
			[MethodImpl(MethodImplOptions.Synchronized)] add { onStartTransfer += value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { onStartTransfer -= value; }
		}

		/// <summary>
		/// Backing delegate for OnTransfer, read by the four-argument ipm80fb.a overload.
		/// </summary>
		private OnTransferHandler onTransfer;
		[Description("Fired while the message gets transferred from the MailServer.")]
		public event OnTransferHandler OnTransfer {
			[MethodImpl(MethodImplOptions.Synchronized)] add { onTransfer += value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { onTransfer -= value; }
		}


		/// <summary>
		/// When this is set and the raising thread is not the control's thread, every event except
		/// OnError is marshalled to the control's thread and the raising thread waits for it. With
		/// null, the default, handlers run on whichever thread raises them.
		/// </summary>
		System.Windows.Forms.Control invoker = null;
		[Description("If set to a valid Control, all event calls are synchronized through it.")]
		[DefaultValue(null)]
		[Browsable(true)]
		public System.Windows.Forms.Control InvokeThrough {
			get { return invoker; }
			set { invoker = value; }
		}

		[Browsable(false)]
		[Description("Gets or sets an object that can be used to synchronize access to this component.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object SyncRoot {
			// Holds no copy of its own. Reads come from obj.dw(), and writes go to obj through its
			// ipm80h4 interface.
			get { return obj.dw(); }
			set { ((ipm80h4)obj).f(value); }
		}


//OnConnectionStatus Event
		void ipm80fb.a(string connectionEvent, int statusCode, string description) {
			// Raises OnConnectionStatus, and allocates nothing when no handler is attached. Every
			// dispatch method below has the same shape: build the args, run the handlers inline or
			// through InvokeThrough, and on any handler exception report to OnError and then pass
			// the wrapped error to obj through ipm80h4.d.
			if (onConnectionStatus != null) {
				SimapConnectionStatusEventArgs e = new SimapConnectionStatusEventArgs();
				e._ConnectionEvent = connectionEvent;
				e._StatusCode = statusCode;
				e._Description = description;
				try {
					// InvokeRequired is false on the control's own thread, so there the handler
					// runs inline and the thread never waits on itself.
					if (invoker != null && invoker.InvokeRequired) {
						lock(this) {
							// BeginInvoke queues the delegate on the control's thread. The loop
							// then checks IsCompleted repeatedly, calling ipm80gg.a(this, 10)
							// between checks, while the lock on this is held.
							IAsyncResult asyncResult = invoker.BeginInvoke(onConnectionStatus, new object[] {this,e});
							while(!asyncResult.IsCompleted) {
								ipm80gg.a(this, 10);
							}
							// EndInvoke rethrows any exception the handler raised on the control's
							// thread, so marshalled and inline failures both reach the catch
							// below.
							invoker.EndInvoke(asyncResult);
						}
					} else { onConnectionStatus(this,e); }
				} catch (Exception ie) {
					// A handler exception of any type is wrapped with code -1 and a prefixed
					// message. For example, a handler that throws with message "boom" produces
					// "External application error: boom" as the text given to ipm80o.
					ipm80o exc = new ipm80o(ie, -1, "External application error: " + ie.Message);
					// OnError receives the code and text read back from the wrapper. If an OnError
					// handler throws, that exception leaves this method, and the wrapper is never
					// passed to obj.
					if (onError != null) {
						SimapErrorEventArgs errArgs = new SimapErrorEventArgs();
						errArgs._ErrorCode = exc.a();
						errArgs._Description = exc.b();
						onError( this, errArgs);
					}
					((ipm80h4)obj).d(exc);
				}
			}
		}

//OnEndTransfer Event
		void ipm80fb.b(int direction) {
			// Raises OnEndTransfer with the direction value exactly as received.
			if (onEndTransfer != null) {
				SimapEndTransferEventArgs e = new SimapEndTransferEventArgs();
				e._Direction = direction;
				try {
					// The same InvokeThrough path as the connection-status dispatch; the lock on
					// this is held for the whole wait.
					if (invoker != null && invoker.InvokeRequired) {
						lock(this) {
							IAsyncResult asyncResult = invoker.BeginInvoke(onEndTransfer, new object[] {this,e});
							while(!asyncResult.IsCompleted) {
								ipm80gg.a(this, 10);
							}
							invoker.EndInvoke(asyncResult);
						}
					} else { onEndTransfer(this,e); }
				} catch (Exception ie) {
					ipm80o exc = new ipm80o(ie, -1, "External application error: " + ie.Message);
					if (onError != null) {
						SimapErrorEventArgs errArgs = new SimapErrorEventArgs();
						errArgs._ErrorCode = exc.a();
						errArgs._Description = exc.b();
						onError( this, errArgs);
					}
					((ipm80h4)obj).d(exc);
				}
			}
		}

//OnHeader Event
		void ipm80fb.a(string field, string value) {
			// Raises OnHeader once per call, carrying a single field and value pair.
			if (onHeader != null) {
				SimapHeaderEventArgs e = new SimapHeaderEventArgs();
				e._Field = field;
				e._Value = value;
				try {
					if (invoker != null && invoker.InvokeRequired) {
						lock(this) {
							IAsyncResult asyncResult = invoker.BeginInvoke(onHeader, new object[] {this,e});
							while(!asyncResult.IsCompleted) {
								ipm80gg.a(this, 10);
							}
							invoker.EndInvoke(asyncResult);
						}
					} else { onHeader(this,e); }
				} catch (Exception ie) {
					ipm80o exc = new ipm80o(ie, -1, "External application error: " + ie.Message);
					if (onError != null) {
						SimapErrorEventArgs errArgs = new SimapErrorEventArgs();
						errArgs._ErrorCode = exc.a();
						errArgs._Description = exc.b();
						onError( this, errArgs);
					}
					((ipm80h4)obj).d(exc);
				}
			}
		}

//OnMailboxACL Event
		void ipm80fb.a(string mailbox, string user, string rights) {
			// Raises OnMailboxACL with the mailbox, user and rights strings copied unchanged into
			// the args.
			if (onMailboxACL != null) {
				SimapMailboxACLEventArgs e = new SimapMailboxACLEventArgs();
				e._Mailbox = mailbox;
				e._User = user;
				e._Rights = rights;
				try {
					if (invoker != null && invoker.InvokeRequired) {
						lock(this) {
							IAsyncResult asyncResult = invoker.BeginInvoke(onMailboxACL, new object[] {this,e});
							while(!asyncResult.IsCompleted) {
								ipm80gg.a(this, 10);
							}
							invoker.EndInvoke(asyncResult);
						}
					} else { onMailboxACL(this,e); }
				} catch (Exception ie) {
					ipm80o exc = new ipm80o(ie, -1, "External application error: " + ie.Message);
					if (onError != null) {
						SimapErrorEventArgs errArgs = new SimapErrorEventArgs();
						errArgs._ErrorCode = exc.a();
						errArgs._Description = exc.b();
						onError( this, errArgs);
					}
					((ipm80h4)obj).d(exc);
				}
			}
		}

//OnMailboxList Event
		void ipm80fb.b(string mailbox, string separator, string flags) {
			// Raises OnMailboxList. Because the ACL and list overloads share a signature and
			// differ only in member name, swapping the names would swap the two events.
			if (onMailboxList != null) {
				SimapMailboxListEventArgs e = new SimapMailboxListEventArgs();
				e._Mailbox = mailbox;
				e._Separator = separator;
				e._Flags = flags;
				try {
					if (invoker != null && invoker.InvokeRequired) {
						lock(this) {
							IAsyncResult asyncResult = invoker.BeginInvoke(onMailboxList, new object[] {this,e});
							while(!asyncResult.IsCompleted) {
								ipm80gg.a(this, 10);
							}
							invoker.EndInvoke(asyncResult);
						}
					} else { onMailboxList(this,e); }
				} catch (Exception ie) {
					ipm80o exc = new ipm80o(ie, -1, "External application error: " + ie.Message);
					if (onError != null) {
						SimapErrorEventArgs errArgs = new SimapErrorEventArgs();
						errArgs._ErrorCode = exc.a();
						errArgs._Description = exc.b();
						onError( this, errArgs);
					}
					((ipm80h4)obj).d(exc);
				}
			}
		}

//OnMessageInfo Event
		void ipm80fb.a(string messageId, string subject, string messageDate, string from, string flags, int size) {
			// Raises OnMessageInfo. Size arrives as an int and is copied as-is; the date stays a
			// string with no parsing here.
			if (onMessageInfo != null) {
				SimapMessageInfoEventArgs e = new SimapMessageInfoEventArgs();
				e._MessageId = messageId;
				e._Subject = subject;
				e._MessageDate = messageDate;
				e._From = from;
				e._Flags = flags;
				e._Size = size;
				try {
					if (invoker != null && invoker.InvokeRequired) {
						lock(this) {
							IAsyncResult asyncResult = invoker.BeginInvoke(onMessageInfo, new object[] {this,e});
							while(!asyncResult.IsCompleted) {
								ipm80gg.a(this, 10);
							}
							invoker.EndInvoke(asyncResult);
						}
					} else { onMessageInfo(this,e); }
				} catch (Exception ie) {
					ipm80o exc = new ipm80o(ie, -1, "External application error: " + ie.Message);
					if (onError != null) {
						SimapErrorEventArgs errArgs = new SimapErrorEventArgs();
						errArgs._ErrorCode = exc.a();
						errArgs._Description = exc.b();
						onError( this, errArgs);
					}
					((ipm80h4)obj).d(exc);
				}
			}
		}

//OnMessagePart Event
		void ipm80fb.a(string partId, int size, string contentType, string filename, string contentEncoding, string parameters, string multipartMode) {
			// Raises OnMessagePart with all seven values copied into the args without conversion.
			if (onMessagePart != null) {
				SimapMessagePartEventArgs e = new SimapMessagePartEventArgs();
				e._PartId = partId;
				e._Size = size;
				e._ContentType = contentType;
				e._Filename = filename;
				e._ContentEncoding = contentEncoding;
				e._Parameters = parameters;
				e._MultipartMode = multipartMode;
				try {
					if (invoker != null && invoker.InvokeRequired) {
						lock(this) {
							IAsyncResult asyncResult = invoker.BeginInvoke(onMessagePart, new object[] {this,e});
							while(!asyncResult.IsCompleted) {
								ipm80gg.a(this, 10);
							}
							invoker.EndInvoke(asyncResult);
						}
					} else { onMessagePart(this,e); }
				} catch (Exception ie) {
					ipm80o exc = new ipm80o(ie, -1, "External application error: " + ie.Message);
					if (onError != null) {
						SimapErrorEventArgs errArgs = new SimapErrorEventArgs();
						errArgs._ErrorCode = exc.a();
						errArgs._Description = exc.b();
						onError( this, errArgs);
					}
					((ipm80h4)obj).d(exc);
				}
			}
		}

//OnPITrail Event
		void ipm80fb.a(int direction, string message) {
			// Raises OnPITrail with the direction and the message text.
			if (onPITrail != null) {
				SimapPITrailEventArgs e = new SimapPITrailEventArgs();
				e._Direction = direction;
				e._Message = message;
				try {
					if (invoker != null && invoker.InvokeRequired) {
						lock(this) {
							IAsyncResult asyncResult = invoker.BeginInvoke(onPITrail, new object[] {this,e});
							while(!asyncResult.IsCompleted) {
								ipm80gg.a(this, 10);
							}
							invoker.EndInvoke(asyncResult);
						}
					} else { onPITrail(this,e); }
				} catch (Exception ie) {
					ipm80o exc = new ipm80o(ie, -1, "External application error: " + ie.Message);
					if (onError != null) {
						SimapErrorEventArgs errArgs = new SimapErrorEventArgs();
						errArgs._ErrorCode = exc.a();
						errArgs._Description = exc.b();
						onError( this, errArgs);
					}
					((ipm80h4)obj).d(exc);
				}
			}
		}

//OnStartTransfer Event
		void ipm80fb.a(int direction) {
			// Raises OnStartTransfer. ipm80fb.a(int) raises the start event and ipm80fb.b(int)
			// raises the end event, so the two are told apart only by member name.
			if (onStartTransfer != null) {
				SimapStartTransferEventArgs e = new SimapStartTransferEventArgs();
				e._Direction = direction;
				try {
					if (invoker != null && invoker.InvokeRequired) {
						lock(this) {
							IAsyncResult asyncResult = invoker.BeginInvoke(onStartTransfer, new object[] {this,e});
							while(!asyncResult.IsCompleted) {
								ipm80gg.a(this, 10);
							}
							invoker.EndInvoke(asyncResult);
						}
					} else { onStartTransfer(this,e); }
				} catch (Exception ie) {
					ipm80o exc = new ipm80o(ie, -1, "External application error: " + ie.Message);
					if (onError != null) {
						SimapErrorEventArgs errArgs = new SimapErrorEventArgs();
						errArgs._ErrorCode = exc.a();
						errArgs._Description = exc.b();
						onError( this, errArgs);
					}
					((ipm80h4)obj).d(exc);
				}
			}
		}

//OnTransfer Event
		void ipm80fb.a(int direction, long bytesTransferred, int percentDone, string text) {
			// Raises OnTransfer. bytesTransferred is a long while percentDone is an int; both are
			// copied without range checks.
			if (onTransfer != null) {
				SimapTransferEventArgs e = new SimapTransferEventArgs();
				e._Direction = direction;
				e._BytesTransferred = bytesTransferred;
				e._PercentDone = percentDone;
				e._Text = text;
				try {
					if (invoker != null && invoker.InvokeRequired) {
						lock(this) {
							IAsyncResult asyncResult = invoker.BeginInvoke(onTransfer, new object[] {this,e});
							while(!asyncResult.IsCompleted) {
								ipm80gg.a(this, 10);
							}
							invoker.EndInvoke(asyncResult);
						}
					} else { onTransfer(this,e); }
				} catch (Exception ie) {
					ipm80o exc = new ipm80o(ie, -1, "External application error: " + ie.Message);
					if (onError != null) {
						SimapErrorEventArgs errArgs = new SimapErrorEventArgs();
						errArgs._ErrorCode = exc.a();
						errArgs._Description = exc.b();
						onError( this, errArgs);
					}
					((ipm80h4)obj).d(exc);
				}
			}
		}

//Certificate Property
		[Description("The current selected certificate.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Editor(typeof(CertificateUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Browsable(true)]
		[Category("SIMAP")]
		public Certificate Certificate {
			// Each read wraps the ipm80d2 from obj.h() in a new Certificate, so two reads never
			// return the same reference. The result is null when obj has no entry.
			get {
				ipm80d2 entry = obj.h();
				return entry != null ? new Certificate(entry) : null;
			}
			// null passes through as null. Otherwise the Unwrap() result goes to obj.b, a
			// different overload from the obj.b(bool) behind AutoDecodeParts.
			set {
				try {
					obj.b(value == null ? null : value.Unwrap());
				}
				catch (ipm80o e) {
					throw new IPWorksSMIMESimapException(e);
				}
			}
		}

		/// <summary>
		/// Property serializers find ShouldSerializeCertificate by name. Returning true only when a
		/// certificate is present keeps the designer from writing an empty value. EditorBrowsable
		/// Never hides the method from IntelliSense.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		private bool ShouldSerializeCertificate() { return Certificate != null; }

//Firewall Property
		[Category("SIMAP")]
		[Description("A set of properties related to firewall access.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Browsable(true)]
		public Firewall Firewall {
			get {
				// Wraps obj.c7() in a new Firewall on each read, or returns null when there is
				// none.
				ipm80a9 entry = obj.c7();
				return entry != null ? new Firewall(entry) : null;
			}
			// This setter reaches obj through its ipm80fk interface, unlike the other setters,
			// which call obj directly.
			set {
				try {
					((ipm80fk)obj).a(value == null ? null : value.Unwrap());
				}
				catch (ipm80o e) {
					throw new IPWorksSMIMESimapException(e);
				}
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		private bool ShouldSerializeFirewall() { return Firewall != null; }

//MailboxList Property
		[Category("SIMAP")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Collection of mailboxes listed by the server.")]
		public MailboxList MailboxList {
			// Each read builds a new MailboxList over obj.ag(). The second argument is true here,
			// as for MessageInfo, MessageParts, MessageRecipients and SignerCertChain.
			get { return new MailboxList( obj.ag(), true); }
		}

//MessageHeaders Property
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description("Collection of RFC822-encoded headers of the message.")]
		[Category("SIMAP")]
		public HeaderList MessageHeaders {
			// The only collection wrapper built with false as its second argument.
			get { return new HeaderList( obj.bl(), false); }
		}

//MessageInfo Property
		[Category("SIMAP")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Collection of messages retrieved by FetchMessageInfo.")]
		[Browsable(false)]
		public MessageInfoList MessageInfo {
			get { return new MessageInfoList( obj.bf(), true); }
		}

//MessageParts Property
		[Description("Collection of message parts collected by FetchMessageInfo.")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Category("SIMAP")]
		public MessagePartList MessageParts {
			get { return new MessagePartList( obj.br(), true); }
		}

//MessageRecipients Property
		[Category("SIMAP")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(false)]
		[Description("Collection of recipients for the current message.")]
		public MessageRecipientList MessageRecipients {
			get { return new MessageRecipientList( obj.av(), true); }
		}

//SignerCert Property
		[Description("Contains the certificate of the message signer.")]
		[Browsable(true)]
		[Editor(typeof(CertificateUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Category("SIMAP")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Certificate SignerCert {
			get {
				// Reads obj.c(), the parameterless overload. The setter passes the Unwrap() result
				// to obj.a, an overload distinct from obj.a(string), which sets SigningAlgorithm.
				ipm80d2 entry = obj.c();
				return entry != null ? new Certificate(entry) : null;
			}
			set {
				try {
					obj.a(value == null ? null : value.Unwrap());
				}
				catch (ipm80o e) {
					throw new IPWorksSMIMESimapException(e);
				}
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		private bool ShouldSerializeSignerCert() { return SignerCert != null; }

//SignerCertChain Property
		[Category("SIMAP")]
		[Description("The certificate chain of the signing certificate.")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public CertificateList SignerCertChain {
			// Wraps obj.d(). The same name with a bool argument sets PeekMode, and with an int
			// argument sets StartByte.
			get { return new CertificateList( obj.d(), true); }
		}


//AuthMechanism Property
		[DefaultValue(SimapAuthMechanisms.amUserPassword)]
		[Description("The authentication mechanism to be used when connecting to the mail server.")]
		[Category("SIMAP")]
		[Browsable(true)]
		public SimapAuthMechanisms AuthMechanism {
			// A plain cast in each direction. An int from obj that matches no named member still
			// comes back as that numeric value, with no exception.
			get { return (SimapAuthMechanisms) obj.b5(); }
			set {
				try {
					obj.b8( (int) value);
				}
				catch (ipm80o e) {
					throw new IPWorksSMIMESimapException(e);
				}
			}
		}

//AutoDecodeParts Property
		[Description("Determines whether to automatically decode message parts.")]
		[DefaultValue(false)]
		[Browsable(true)]
		[Category("SIMAP")]
		public bool AutoDecodeParts {
			get { return obj.ak(); }
			set {
				try {
					obj.b(value);
				}
				catch (ipm80o e) {
					throw new IPWorksSMIMESimapException(e);
				}
			}
		}

//Command Property
		[Description("Can be used to send additional commands directly to the server.")]
		[Category("SIMAP")]
		[DefaultValue("")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public string Command {
			// The getter always returns "", so what was sent can never be read back. Each
			// assignment goes to obj.t(string), not to the parameterless obj.t() that backs
			// MessageHeadersString.
			get { return ""; }
			set {
				try {
					obj.t(value);
				}
				catch (ipm80o e) {
					throw new IPWorksSMIMESimapException(e);
				}
			}
		}

//Connected Property
		[Browsable(false)]
		[DefaultValue(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Category("SIMAP")]
		[Description("Shows whether the component is connected.")]
		public bool Connected {
			// Reads obj.cv() and writes through obj.k(bool), with the same ipm80o translation as
			// the other setters.
			get { return obj.cv(); }
			set {
				try {
					obj.k(value);
				}
				catch (ipm80o e) {
					throw new IPWorksSMIMESimapException(e);
				}
			}
		}

//EndByte Property
		[Description("The byte index of the position where the transfer should end.")]
		[Category("SIMAP")]
		[Browsable(false)]
		[DefaultValue(0)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int EndByte {
			// Writes through obj.c(int), which is distinct from UIDMode's obj.c(bool) and
			// SetMailboxACL's obj.c(string, string).
			get { return obj.b2(); }
			set {
				try {
					obj.c(value);
				}
				catch (ipm80o e) {
					throw new IPWorksSMIMESimapException(e);
				}
			}
		}

//Idle Property
		[Description("The current status of the component.")]
		[ReadOnly(true)]
		[Category("SIMAP")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(true)]
		[Browsable(true)]
		public bool Idle {
			// ReadOnly(true) only affects the property grid. What blocks assignment in code is the
			// absence of a setter.
			get { return obj.bp(); }
		}

//LastReply Property
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Category("SIMAP")]
		[DefaultValue("")]
		[ReadOnly(true)]
		[Browsable(true)]
		[Description("The last reply from the server.")]
		public string LastReply {
			// Reads the parameterless obj.b8(). The int overload obj.b8(int) is AuthMechanism's
			// setter, which the constructor calls with 0.
			get { return obj.b8(); }
		}

//LocalFile Property
		[Description("The path to a local file for downloading the message body.  If the file exists, it is overwritten (optional).")]
		[Category("SIMAP")]
		[DefaultValue("")]
		[Browsable(true)]
		public string LocalFile {
			get { return obj.b6(); }
			set {
				try {
					// The constructor writes "" through this same obj.aj(string). The
					// parameterless obj.aj() is MessageSubject's getter.
					obj.aj(value);
				}
				catch (ipm80o e) {
					throw new IPWorksSMIMESimapException(e);
				}
			}
		}

//LocalHost Property
		[Description("The name of the local host or user-assigned IP interface through which connections are initiated or accepted.")]
		[Browsable(true)]
		[Category("SIMAP")]
		[DefaultValue("")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string LocalHost {
			// The constructor does not write this value. Reads come straight from obj.c0(), and
			// writes go to obj.an(string), not to the parameterless obj.an() behind
			// FetchMessageInfo.
			get { return obj.c0(); }
			set {
				try {
					obj.an(value);
				}
				catch (ipm80o e) {
					throw new IPWorksSMIMESimapException(e);
				}
			}
		}

//Mailbox Property
		[Category("SIMAP")]
		[Browsable(true)]
		[Description("Name of the mailbox selected on the server.")]
		[DefaultValue("Inbox")]
		public string Mailbox {
			get { return obj.s(); }
			set {
				try {
					// The constructor writes "Inbox" through this same obj.z(string). The
					// parameterless obj.z() is DeleteMailbox.
					obj.z(value);
				}
				catch (ipm80o e) {
					throw new IPWorksSMIMESimapException(e);
				}
			}
		}

//MailboxFlags Property
		[Category("SIMAP")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("Defines flags in the selected mailbox.")]
		[ReadOnly(true)]
		[DefaultValue("")]
		public string MailboxFlags {
			get { return obj.bs(); }
		}

//MailPort Property
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[DefaultValue(143)]
		[Category("SIMAP")]
		[Description("The port of the IMAP server (default is 143).")]
		public int MailPort {
			// Reads obj.u() and writes obj.e(int). obj.u(string) is Password's setter, and the
			// parameterless obj.e() is VerifySignature.
			get { return obj.u(); }
			set {
				try {
					obj.e(value);
				}
				catch (ipm80o e) {
					throw new IPWorksSMIMESimapException(e);
				}
			}
		}

//MailServer Property
		[Description("The name or address of the mail server (IMAP server).")]
		[Category("SIMAP")]
		[Browsable(true)]
		[DefaultValue("")]
		public string MailServer {
			// Reads obj.x() and writes obj.aa(string). obj.x(string) sets SortCriteria and
			// obj.aa() reads MessageId, so the member chosen depends on the argument list.
			get { return obj.x(); }
			set {
				try {
					obj.aa(value);
				}
				catch (ipm80o e) {
					throw new IPWorksSMIMESimapException(e);
				}
			}
		}

//MessageContentEncoding Property
		[Description("The ContentEncoding of the selected message.")]
		[Browsable(false)]
		[DefaultValue("")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ReadOnly(true)]
		[Category("SIMAP")]
		public string MessageContentEncoding {
			get { return obj.a1(); }
		}

//MessageContentType Property
		[DefaultValue("")]
		[Browsable(false)]
		[Description("The ContentType of the message.")]
		[ReadOnly(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Category("SIMAP")]
		public string MessageContentType {
			// Reads obj.bd(). The int overload obj.bd(int) is Timeout's setter.
			get { return obj.bd(); }
		}

//MessageCount Property
		[Description("The total number of messages on the Mailbox.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(true)]
		[Category("SIMAP")]
		[ReadOnly(true)]
		[DefaultValue(0)]
		public int MessageCount {
			get { return obj.bm(); }
		}

//MessageDate Property
		[Category("SIMAP")]
		[Browsable(false)]
		[DefaultValue("")]
		[ReadOnly(true)]
		[Description("The time the message was created.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string MessageDate {
			get { return obj.w(); }
		}

//MessageDeliveryTime Property
		[ReadOnly(true)]
		[Category("SIMAP")]
		[Description("The time the message was delivered to the mail server.")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue("")]
		public string MessageDeliveryTime {
			get { return obj.bh(); }
		}

//MessageEncrypted Property
		[DefaultValue(false)]
		[Browsable(true)]
		[Description("Whether or not the current message is encrypted.")]
		[ReadOnly(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Category("SIMAP")]
		public bool MessageEncrypted {
			// Reads the parameterless obj.b(), unrelated to the obj.b(bool) and certificate
			// overloads used by setters.
			get { return obj.b(); }
		}

//MessageFlags Property
		[DefaultValue("")]
		[Browsable(false)]
		[Description("Contains the flags of the current message.")]
		[Category("SIMAP")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string MessageFlags {
			// Reads obj.y() and writes obj.p(string). obj.y(string) is RenameMailbox, and the
			// parameterless obj.p() is Disconnect.
			get { return obj.y(); }
			set {
				try {
					obj.p(value);
				}
				catch (ipm80o e) {
					throw new IPWorksSMIMESimapException(e);
				}
			}
		}

//MessageFrom Property
		[ReadOnly(true)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("The address of the author of the message.")]
		[Category("SIMAP")]
		[DefaultValue("")]
		public string MessageFrom {
			get { return obj.a7(); }
		}

//MessageHeadersString Property
		[Browsable(false)]
		[Category("SIMAP")]
		[DefaultValue("")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("String version of RFC822-encoded headers of the message.")]
		public string MessageHeadersString {
			// Reads obj.t() and writes obj.l(string). The parameterless obj.l() is ListMailboxes.
			get { return obj.t(); }
			set {
				try {
					obj.l(value);
				}
				catch (ipm80o e) {
					throw new IPWorksSMIMESimapException(e);
				}
			}
		}

//MessageId Property
		[Description("The message identifier of the current message.")]
		[Browsable(false)]
		[Category("SIMAP")]
		[ReadOnly(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue("")]
		public string MessageId {
			get { return obj.aa(); }
		}

//MessageInReplyTo Property
		[ReadOnly(true)]
		[Description("The unique message identifier of the message this one is in reply to.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[Category("SIMAP")]
		[DefaultValue("")]
		public string MessageInReplyTo {
			get { return obj.q(); }
		}

//MessageNetId Property
		[DefaultValue("")]
		[Browsable(false)]
		[Description("The globally unique identifier of the message.")]
		[Category("SIMAP")]
		[ReadOnly(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string MessageNetId {
			get { return obj.bx(); }
		}

//MessageReplyTo Property
		[Description("Email address(s) where replies to the message should be sent.")]
		[Category("SIMAP")]
		[ReadOnly(true)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue("")]
		public string MessageReplyTo {
			get { return obj.ac(); }
		}

//MessageSender Property
		[Browsable(false)]
		[Category("SIMAP")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ReadOnly(true)]
		[Description("The address of the sender of the message.")]
		[DefaultValue("")]
		public string MessageSender {
			get { return obj.al(); }
		}

//MessageSet Property
		[Description("The set of messages to operate on.")]
		[Browsable(true)]
		[DefaultValue("")]
		[Category("SIMAP")]
		public string MessageSet {
			// Uses the same member name in both directions: obj.r() reads and obj.r(string)
			// writes. The constructor writes "".
			get { return obj.r(); }
			set {
				try {
					obj.r(value);
				}
				catch (ipm80o e) {
					throw new IPWorksSMIMESimapException(e);
				}
			}
		}

//MessageSigned Property
		[Category("SIMAP")]
		[DefaultValue(false)]
		[ReadOnly(true)]
		[Browsable(true)]
		[Description("Whether or not the current message is signed.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool MessageSigned {
			get { return obj.a(); }
		}

//MessageSize Property
		[Description("The size of the selected message.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(0)]
		[ReadOnly(true)]
		[Category("SIMAP")]
		[Browsable(false)]
		public int MessageSize {
			get { return obj.ap(); }
		}

//MessageSubject Property
		[ReadOnly(true)]
		[Browsable(false)]
		[Description("The subject of the message.")]
		[DefaultValue("")]
		[Category("SIMAP")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string MessageSubject {
			get { return obj.aj(); }
		}

//MessageText Property
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Category("SIMAP")]
		[Description("The body of the retrieved message.")]
		[DefaultValue("")]
		public string MessageText {
			// Reads obj.am() and writes obj.w(string). The parameterless obj.w() is MessageDate's
			// getter.
			get { return obj.am(); }
			set {
				try {
					obj.w(value);
				}
				catch (ipm80o e) {
					throw new IPWorksSMIMESimapException(e);
				}
			}
		}

//Password Property
		[Description("The password used to authenticate to the MailServer.")]
		[Category("SIMAP")]
		[Browsable(true)]
		[DefaultValue("")]
		public string Password {
			get { return obj.aq(); }
			set {
				try {
					// The constructor writes "" through this same obj.u(string). Reads come from
					// obj.aq().
					obj.u(value);
				}
				catch (ipm80o e) {
					throw new IPWorksSMIMESimapException(e);
				}
			}
		}

//PeekMode Property
		[Category("SIMAP")]
		[Browsable(false)]
		[DefaultValue(false)]
		[Description("When set to True, the message Seen flag is not changed during reading.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool PeekMode {
			// Reads obj.by() and writes obj.d(bool).
			get { return obj.by(); }
			set {
				try {
					obj.d(value);
				}
				catch (ipm80o e) {
					throw new IPWorksSMIMESimapException(e);
				}
			}
		}

//RecentMessageCount Property
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ReadOnly(true)]
		[Category("SIMAP")]
		[Description("Number of new messages in the Mailbox.")]
		[DefaultValue(0)]
		[Browsable(true)]
		public int RecentMessageCount {
			get { return obj.aw(); }
		}

//SigningAlgorithm Property
		[Browsable(true)]
		[Description("Textual description of the signature hash algorithm.")]
		[DefaultValue("SHA1")]
		[Category("SIMAP")]
		public string SigningAlgorithm {
			get { return obj.f(); }
			set {
				try {
					// No check is made here. Any string reaches obj.a(string), and a rejection
					// surfaces only as an ipm80o translated below. The constructor writes "SHA1"
					// through the same call.
					obj.a(value);
				}
				catch (ipm80o e) {
					throw new IPWorksSMIMESimapException(e);
				}
			}
		}

//SortCriteria Property
		[Category("SIMAP")]
		[DefaultValue("")]
		[Description("Sorts criteria to use for message retrieval operations.")]
		[Browsable(true)]
		public string SortCriteria {
			// Reads obj.ar(), not to be confused with obj.ar(string), which is Config.
			get { return obj.ar(); }
			set {
				try {
					obj.x(value);
				}
				catch (ipm80o e) {
					throw new IPWorksSMIMESimapException(e);
				}
			}
		}

//StartByte Property
		[Description("The byte index of the position where the transfer should start.")]
		[Category("SIMAP")]
		[Browsable(false)]
		[DefaultValue(0)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int StartByte {
			// Reads obj.b0() and writes obj.d(int).
			get { return obj.b0(); }
			set {
				try {
					obj.d(value);
				}
				catch (ipm80o e) {
					throw new IPWorksSMIMESimapException(e);
				}
			}
		}

//Timeout Property
		[Description("A timeout for the component.")]
		[Category("SIMAP")]
		[DefaultValue(60)]
		[Browsable(true)]
		public int Timeout {
			get { return obj.di(); }
			set {
				try {
					// The constructor writes 60 through this same obj.bd(int). Reads come from
					// obj.di().
					obj.bd(value);
				}
				catch (ipm80o e) {
					throw new IPWorksSMIMESimapException(e);
				}
			}
		}

//UIDMode Property
		[Description("If true, permanent message identifiers are used instead of the default temporary identifiers.")]
		[DefaultValue(false)]
		[Category("SIMAP")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool UIDMode {
			// Reads obj.af() and writes obj.c(bool).
			get { return obj.af(); }
			set {
				try {
					obj.c(value);
				}
				catch (ipm80o e) {
					throw new IPWorksSMIMESimapException(e);
				}
			}
		}

//UIDValidity Property
		[Description("The UIDValidity parameter sent from the server in response to SelectMailbox command.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ReadOnly(true)]
		[Category("SIMAP")]
		[Browsable(false)]
		[DefaultValue("")]
		public string UIDValidity {
			get { return obj.bw(); }
		}

//User Property
		[Browsable(true)]
		[Category("SIMAP")]
		[DefaultValue("")]
		[Description("The user name used to authenticate to the MailServer.")]
		public string User {
			get { return obj.a4(); }
			set {
				try {
					// The constructor writes "" through this same obj.ab(string). The
					// parameterless obj.ab() is AppendToMailbox.
					obj.ab(value);
				}
				catch (ipm80o e) {
					throw new IPWorksSMIMESimapException(e);
				}
			}
		}


// *********************************************************************

//AddMessageFlags Method
		public void AddMessageFlags(string flags) {
			// The deferred license check runs once per instance, even when rtk is null. It sits
			// outside the try, so its exceptions propagate untranslated. rtk_pass is set only
			// after the check returns, so a failed check runs again on the next call. Every public
			// method below starts with this guard.
			if (!rtk_pass) {
				ipm80bn.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Only ipm80o is translated into IPWorksSMIMESimapException. Exceptions of any
				// other type from obj pass through unchanged.
				obj.q(flags);
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}

//AppendToMailbox Method
		public void AppendToMailbox() {
			if (!rtk_pass) {
				ipm80bn.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Takes no arguments; obj works from state the property setters and
				// SetMessageStream have already placed in it.
				obj.ab();
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}

//CheckMailbox Method
		public void CheckMailbox() {
			if (!rtk_pass) {
				ipm80bn.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Forwards to the parameterless obj.bu().
				obj.bu();
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}

//CloseMailbox Method
		public void CloseMailbox() {
			if (!rtk_pass) {
				ipm80bn.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Forwards to obj.bk() with no arguments.
				obj.bk();
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}

//Config Method
		public string Config( string configurationString ) {
			if (!rtk_pass) {
				ipm80bn.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Returns obj's string unchanged, and passes the argument through unchanged, null
				// included.
				return obj.ar( configurationString );
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}

//Connect Method
		public void Connect() {
			if (!rtk_pass) {
				ipm80bn.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Takes no arguments. The only values obj can use here are those the property
				// setters have already written, such as MailServer, MailPort, User and Password.
				obj.b3();
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}

//CopyToMailbox Method
		public void CopyToMailbox() {
			if (!rtk_pass) {
				ipm80bn.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Forwards to obj.a0(). Like MoveToMailbox, it takes no arguments, so its inputs
				// come from properties already set.
				obj.a0();
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}

//CreateMailbox Method
		public void CreateMailbox() {
			if (!rtk_pass) {
				ipm80bn.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				obj.bo();
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}

//Decrypt Method
		public void Decrypt() {
			if (!rtk_pass) {
				ipm80bn.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Forwards to obj.g(). DecryptAndVerifySignature is a separate single call to
				// obj.i(), not this call followed by VerifySignature.
				obj.g();
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}

//DecryptAndVerifySignature Method
		public void DecryptAndVerifySignature() {
			if (!rtk_pass) {
				ipm80bn.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				obj.i();
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}

//DeleteFromMailbox Method
		public void DeleteFromMailbox() {
			if (!rtk_pass) {
				ipm80bn.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Forwards to obj.at(), distinct from DeleteMailbox's obj.z().
				obj.at();
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}

//DeleteMailbox Method
		public void DeleteMailbox() {
			if (!rtk_pass) {
				ipm80bn.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				obj.z();
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}

//DeleteMailboxACL Method
		public void DeleteMailboxACL(string user) {
			if (!rtk_pass) {
				ipm80bn.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Passes the user string unchanged to obj.n.
				obj.n(user);
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}

//Disconnect Method
		public void Disconnect() {
			if (!rtk_pass) {
				ipm80bn.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Forwards to the parameterless obj.p(), while obj.p(string) is the MessageFlags
				// setter.
				obj.p();
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}

//DoEvents Method
		public void DoEvents() {
			if (!rtk_pass) {
				ipm80bn.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Goes through the same license guard and ipm80o translation as every other
				// method.
				obj.dh();
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}

//ExamineMailbox Method
		public void ExamineMailbox() {
			if (!rtk_pass) {
				ipm80bn.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				obj.bt();
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}

//ExpungeMailbox Method
		public void ExpungeMailbox() {
			if (!rtk_pass) {
				ipm80bn.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				obj.ao();
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}

//FetchMessageHeaders Method
		public void FetchMessageHeaders() {
			if (!rtk_pass) {
				ipm80bn.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Forwards to the parameterless obj.m(). SearchMailbox uses obj.m(string).
				obj.m();
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}

//FetchMessageInfo Method
		public void FetchMessageInfo() {
			if (!rtk_pass) {
				ipm80bn.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				obj.an();
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}

//FetchMessagePart Method
		public void FetchMessagePart(string partId) {
			if (!rtk_pass) {
				ipm80bn.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Passes partId unchanged to obj.o. PartId values appear in OnMessagePart
				// arguments.
				obj.o(partId);
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}

//FetchMessageText Method
		public void FetchMessageText() {
			if (!rtk_pass) {
				ipm80bn.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				obj.bb();
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}

//GetMailboxACL Method
		public void GetMailboxACL() {
			if (!rtk_pass) {
				ipm80bn.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				obj.a9();
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}

//Interrupt Method
		public void Interrupt() {
			if (!rtk_pass) {
				ipm80bn.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Subject to the same one-time license guard, so it can throw a license exception
				// if no earlier call passed the check.
				obj.be();
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}

//ListMailboxes Method
		public void ListMailboxes() {
			if (!rtk_pass) {
				ipm80bn.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Forwards to obj.l(), while obj.l(string) sets MessageHeadersString.
				obj.l();
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}

//ListSubscribedMailboxes Method
		public void ListSubscribedMailboxes() {
			if (!rtk_pass) {
				ipm80bn.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				obj.bz();
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}

//LocalizeDate Method
		public string LocalizeDate( string dateTime ) {
			if (!rtk_pass) {
				ipm80bn.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Returns obj.v's result directly, with the input string passed unchanged.
				return obj.v( dateTime );
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}

//MoveToMailbox Method
		public void MoveToMailbox() {
			if (!rtk_pass) {
				ipm80bn.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				obj.bn();
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}

//Noop Method
		public void Noop() {
			if (!rtk_pass) {
				ipm80bn.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				obj.b1();
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}

//RenameMailbox Method
		public void RenameMailbox(string newName) {
			if (!rtk_pass) {
				ipm80bn.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Passes newName to obj.y(string). The parameterless obj.y() reads MessageFlags.
				obj.y(newName);
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}

//ResetMessageFlags Method
		public void ResetMessageFlags() {
			if (!rtk_pass) {
				ipm80bn.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				obj.bv();
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}

//SearchMailbox Method
		public void SearchMailbox(string searchCriteria) {
			if (!rtk_pass) {
				ipm80bn.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Passes the criteria string unchanged to obj.m(string).
				obj.m(searchCriteria);
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}

//SelectMailbox Method
		public void SelectMailbox() {
			if (!rtk_pass) {
				ipm80bn.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				obj.bq();
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}

//SetMailboxACL Method
		public void SetMailboxACL(string user, string rights) {
			if (!rtk_pass) {
				ipm80bn.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Passes both strings to the two-argument obj.c overload.
				obj.c(user, rights);
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}

//SetMessageStream Method
		public void SetMessageStream( System.IO.Stream messageStream ) {
			if (!rtk_pass) {
				ipm80bn.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// The stream first goes through ipm80g.a, and its result goes to yet another obj.a
				// overload. Both calls sit inside the try, so an ipm80o from either is translated.
				obj.a( ipm80g.a(messageStream) );
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}

//SubscribeMailbox Method
		public void SubscribeMailbox() {
			if (!rtk_pass) {
				ipm80bn.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// The @ prefix lets the C# keyword as be used as the member name.
				obj.@as();
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}

//UnsetMessageFlags Method
		public void UnsetMessageFlags() {
			if (!rtk_pass) {
				ipm80bn.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Forwards to the parameterless obj.au().
				obj.au();
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}

//UnsubscribeMailbox Method
		public void UnsubscribeMailbox() {
			if (!rtk_pass) {
				ipm80bn.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Forwards to obj.ah(), while SubscribeMailbox uses obj.@as().
				obj.ah();
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}

//VerifySignature Method
		public void VerifySignature() {
			if (!rtk_pass) {
				ipm80bn.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Forwards to the parameterless obj.e(), while obj.e(int) is the MailPort setter.
				obj.e();
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}


		// events
		public delegate void OnConnectionStatusHandler(object sender, SimapConnectionStatusEventArgs e);
		/// <summary>
		/// These delegate types are nested inside Simap, so outside code names them as
		/// Simap.OnEndTransferHandler and so on. Every dispatch method passes this component as
		/// sender.
		/// </summary>
		public delegate void OnEndTransferHandler(object sender, SimapEndTransferEventArgs e);
		public delegate void OnErrorHandler(object sender, SimapErrorEventArgs e);
		public delegate void OnHeaderHandler(object sender, SimapHeaderEventArgs e);
		public delegate void OnMailboxACLHandler(object sender, SimapMailboxACLEventArgs e);
		public delegate void OnMailboxListHandler(object sender, SimapMailboxListEventArgs e);
		public delegate void OnMessageInfoHandler(object sender, SimapMessageInfoEventArgs e);
		public delegate void OnMessagePartHandler(object sender, SimapMessagePartEventArgs e);
		public delegate void OnPITrailHandler(object sender, SimapPITrailEventArgs e);
		public delegate void OnStartTransferHandler(object sender, SimapStartTransferEventArgs e);
		public delegate void OnTransferHandler(object sender, SimapTransferEventArgs e);
	}
}
