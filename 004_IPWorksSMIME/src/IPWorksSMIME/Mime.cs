/*
 * Component whose properties and methods all forward to one internal engine object, obj, turning
 * each ipm80o it throws into IPWorksSMIMEMimeException. The constructor builds the engine, blanks
 * its boundary, content type, attributes, message and header text, and then runs a license check
 * whose outcome is kept in rtk_pass. Each public method repeats a key step through the imported
 * helper a on first use while that flag is still false. The engine calls back through ipm80fi to
 * raise OnHeader and OnProgress, marshalled onto InvokeThrough's thread when one is set.
 * Exceptions from handlers go back to the engine through obj.d.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using nsoftware.core;
using static nsoftware.core.ipm80bn;
using static nsoftware.core.ipm80by;
using static nsoftware.core.ipm80dl;
using static nsoftware.core.ipm80fn;
using static nsoftware.core.j2cs.ipm80g;
using nsoftware.core.j2cs;
using ipm80a = nsoftware.core.j2cs.ipm80a;
using static nsoftware.core.j2cs.ipm80a;
using static nsoftware.core.ipm80gg;

namespace nsoftware.IPWorksSMIME {
	[DefaultEvent("OnProgress")]

	[LicenseProvider(typeof(MimeExtraValues))]
	public class Mime : System.ComponentModel.Component, ipm80fi
	{
		/// <summary>
		/// Engine holding the message state; every property reads and writes through it, and
		/// MyDispose releases it.
		/// </summary>
		internal ipm80dg obj;
		/// <summary>
		/// Runtime key, filled from the constructor argument, the RuntimeLicense setter or the
		/// license provider, or lazily by the RuntimeLicense getter.
		/// </summary>
		private string rtk;

		private static object GetHttpContextBase() {
			return null;
		}

		/// <summary>
		/// Swallows any exception and returns null, so callers need only a null test.
		/// </summary>
		private static object GetHttpContext() {
			try {
								return GetHttpContextBase();
			} catch {
				return null;
			}
		}

		/// <summary>
		/// The shorter constructors chain to the two-argument one, passing null for the missing
		/// container or key.
		/// </summary>
		public Mime() : this(null, null)
		{
		}
		public Mime(String rtk) : this(null, rtk)
		{
		}
		public Mime(System.ComponentModel.IContainer container) : this(container, null) {
		}
		bool rtk_pass = false;
		public Mime(System.ComponentModel.IContainer container, String rtk)
		{
			// Registering with the container means disposing the container also disposes this
			// component.
			if(container != null) {
				container.Add(this);
			}
			LicenseContext oldContext;

			try {
				// This instance is passed in both arguments, giving the engine a reference to a
				// component that implements ipm80fi.
				obj = new ipm80dg(this, this);
				// These calls reach the same setters as Boundary, ContentType, ContentTypeAttr,
				// MessageB and MessageHeadersString, emptying each. Any ipm80o they throw is
				// ignored so construction still completes.
				obj.c("");
				obj.f("");
				obj.a("");
				obj.a(new byte[0]);
				obj.e("");
			} catch(ipm80o) {
			}
						// The checks are tried in order: the ipm80h4.a() test, an explicit key,
						// the swapped LicenseContext path, then plain LicenseManager.Validate.
						// Only the first two set rtk_pass, so after the last two the per-method
						// guard still runs on first use.
						if(ipm80h4.a()) {
				rtk_pass = true;
			} else if (null != rtk) {
				this.rtk = rtk;
				a(28, typeof(Mime), rtk);
				rtk_pass = true;
			} else if (null != GetHttpContext() && (LicenseManager.CurrentContext.UsageMode == LicenseUsageMode.Runtime)) {
				// The lock and LockContext keep this temporary context swap to one caller at a
				// time. The finally unlocks and restores the previous context even when Validate
				// throws, and that exception is discarded.
				lock(typeof(LicenseManager)) {
					oldContext = LicenseManager.CurrentContext;
					try {
						LicenseManager.CurrentContext = new ipm80go();
						LicenseManager.LockContext(licenseManagerLock);
						LicenseManager.Validate(typeof(Mime), this);
					} catch(Exception) {
					} finally {
						LicenseManager.UnlockContext(licenseManagerLock);
						LicenseManager.CurrentContext = oldContext;
					}
				}
			} else {
				// The returned License is kept in lob so MyDispose can release it.
				lob = LicenseManager.Validate(typeof(Mime), this);
			}

		}
		/// <summary>
		/// The same key object must be passed to LockContext and UnlockContext.
		/// </summary>
		private static readonly object licenseManagerLock = new object();
		
		/// <summary>
		/// Releases the license before the engine; lob is set to null so a repeated call does not
		/// dispose it again.
		/// </summary>
		private void MyDispose() {
			if (lob != null) {
				lob.Dispose();
				lob = null;
			}
			obj.Dispose();
		}
			
		[DefaultValue("")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Browsable(false)]
		[Description("Runtime license key (derived automatically from the development license).")]
		[Category("MIME")]

		public string RuntimeLicense
		{
			// A cached non-empty key is returned as is. Otherwise helper a is asked for one, with
			// any failure ignored, and the result is never null, at worst "".
			get {
								if (null != rtk && rtk.Length > 0) return rtk;
				try {
					int err = 0;
					rtk = a(28, typeof(Mime), ref err);
				} catch (Exception) {}
								return (rtk == null? "": rtk);
			}
			set {
								// Null or empty values leave the current key alone. "-" is first
								// stored, then cleared to null, so the next read asks helper a
								// again.
								if (null != value && value.Length > 0) rtk = value;
				if (value == "-") rtk = null;
			}
		}

		private License lob;
		/// <summary>
		/// The finally makes base cleanup run even if releasing the license or engine throws.
		/// </summary>
		protected override void Dispose(Boolean disposing) {
			try {
				MyDispose();
			} finally {
				base.Dispose(disposing);
			}
		}

		[Description("Information about the component. Click to visit the product web page.")]
		[Editor(typeof(AboutMimeTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[ParenthesizePropertyName(true)]
		[DefaultValue("IP*Works! S/MIME V8 - www.nsoftware.com")]
		public String About
		{
			get {
				return "IP*Works! S/MIME V8 [Build 4121]";
			}
			// The setter is empty, so any value assigned by a designer or code is discarded.
			set {}
		}
		
		
		public delegate void OnErrorHandler(object sender, MimeErrorEventArgs e);
		
		[Description("Information about errors during data delivery.")]
		public event OnErrorHandler OnError;
		
		public delegate void OnHeaderHandler(object sender, MimeHeaderEventArgs e);
		
		[Description("Fired every time a header is parsed.")]
		public event OnHeaderHandler OnHeader;
		
		public delegate void OnProgressHandler(object sender, MimeProgressEventArgs e);
		
		[Description("Shows the progress of decoding/encoding the input data.")]
		public event OnProgressHandler OnProgress;
		
		
		/// <summary>
		/// Control used to marshal event handlers onto its thread; when null, events run on the
		/// engine's calling thread.
		/// </summary>
		System.Windows.Forms.Control invoker;

		[Browsable(true)]
		[DefaultValue(null)]
		[Description("If set to a valid Control, all event calls are synchronized through it.")]
		public System.Windows.Forms.Control InvokeThrough
		{
			get { return invoker; }
			set { invoker = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		[Description("Gets or sets an object that can be used to synchronize access to this component.")]
		public object SyncRoot
		{
			get { return obj.dw(); }
			// The setter casts obj to ipm80h4, so the engine must be of that type or an
			// InvalidCastException results.
			set { ((ipm80h4)obj).f(value); }
		}
		
		/// <summary>
		/// A handler exception is wrapped as ipm80o with code -1 and handed to the engine through
		/// obj.d instead of being rethrown. Unlike the other two raisers, this one does not call
		/// OnError again for its own failure.
		/// </summary>
		void FireError(int errorCode, string description) {
			if(OnError != null) {
				MimeErrorEventArgs e = new MimeErrorEventArgs();
				e._ErrorCode = errorCode;
				e._Description = description;
				try {
					// Off the control's thread, the handler is posted with BeginInvoke, and this
					// thread calls ipm80gg.a(this, 10) between completion checks. lock(this) lets
					// only one marshalled event wait at a time.
					if(invoker != null && invoker.InvokeRequired) {
						lock(this) {
							IAsyncResult ar = invoker.BeginInvoke(OnError, new Object[] {this, e});
							while(!ar.IsCompleted) ipm80gg.a(this, 10);
							invoker.EndInvoke(ar);
						}
					} else {
						OnError(this, e);
					}
				}	catch (Exception ex) {
					ipm80o ex2 = new ipm80o(ex, -1, "External application error: "+ex.Message);
					obj.d(ex2);
				}
			}
		}
		
		/// <summary>
		/// Engine callback for each parsed header; the header value reaches handlers as raw bytes
		/// in _ValueB.
		/// </summary>
		void ipm80fi.a(int partIndex, String field, byte[] value) {		
			if(OnHeader != null) {
				MimeHeaderEventArgs e = new MimeHeaderEventArgs();
				e._PartIndex = partIndex;
				e._Field = field;
				e._ValueB = value;
				try {
										if(invoker != null && invoker.InvokeRequired) {
						lock(this) {
							IAsyncResult ar = invoker.BeginInvoke(OnHeader, new Object[] {this, e});
							while(!ar.IsCompleted) ipm80gg.a(this, 10);
							invoker.EndInvoke(ar);
						}
					} else {
						OnHeader(this, e);
					}
				}	catch (Exception ex) {
					// A failing header handler is reported twice: first straight to OnError on the
					// current thread, bypassing InvokeThrough, then to the engine through obj.d.
					ipm80o ex2 = new ipm80o(ex, -1, "External application error: "+ex.Message);
					if(OnError != null) {
						MimeErrorEventArgs e2 = new MimeErrorEventArgs();
						e2._ErrorCode = ex2.a();
						e2._Description = ex2.b();
						OnError(this, e2);
					}
					obj.d(ex2);
				}
			}
		}

		/// <summary>
		/// Engine callback carrying the percent done; its marshalling and error reporting match the
		/// header callback.
		/// </summary>
		void ipm80fi.a(int percentDone) {		
			if(OnProgress != null) {
				MimeProgressEventArgs e = new MimeProgressEventArgs();
				e._PercentDone = percentDone;
				try {
										if(invoker != null && invoker.InvokeRequired) {
						lock(this) {
							IAsyncResult ar = invoker.BeginInvoke(OnProgress, new Object[] {this, e});
							while(!ar.IsCompleted) ipm80gg.a(this, 10);
							invoker.EndInvoke(ar);
						}
					} else {
						OnProgress(this, e);
					}
				}	catch (Exception ex) {
					ipm80o ex2 = new ipm80o(ex, -1, "External application error: "+ex.Message);
					if(OnError != null) {
						MimeErrorEventArgs e2 = new MimeErrorEventArgs();
						e2._ErrorCode = ex2.a();
						e2._Description = ex2.b();
						OnError(this, e2);
					}
					obj.d(ex2);
				}
			}
		}
		
		
		[Category("MIME")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Browsable(true)]
		[Description("The headers of the MIME message.")]
		public HeaderList MessageHeaders
		{
			get {
				// Each read builds a new HeaderList around obj.r(), so repeated reads give
				// distinct wrapper objects.
				return new HeaderList(this.obj.r(), false);
			}
		}
		
		[Description("Contains information about all parts of a MIME message.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Browsable(true)]
		[Category("MIME")]
		public MIMEPartList Parts
		{
			get {
				return new MIMEPartList(this.obj.j(), false);
			}
		}
		
		[DefaultValue("")]
		[Description("The boundary separating the MIME parts. Maximum length of 80 bytes.")]
		[Browsable(true)]
		[Category("MIME")]
		public string Boundary {
			get {
								return this.obj.i();
			}
			set {
								try {
					// The engine's ipm80o is rethrown as IPWorksSMIMEMimeException; every setter
					// and method below uses the same pattern.
					this.obj.c(value);
				} catch (ipm80o ex) {
					throw new IPWorksSMIMEMimeException(ex);
				}
							}
		}
		
		[DefaultValue("")]
		[Description("The value of the content-type header of the message which was encoded/decoded.")]
		[Browsable(true)]
		[Category("MIME")]
		public string ContentType {
			get {
								return this.obj.m();
			}
			set {
								try {
					this.obj.f(value);
				} catch (ipm80o ex) {
					throw new IPWorksSMIMEMimeException(ex);
				}
							}
		}
		
		[DefaultValue("")]
		[Category("MIME")]
		[Browsable(true)]
		[Description("The attributes for content-type header of the message which was encoded/decoded.")]
		public string ContentTypeAttr {
			get {
								return this.obj.d();
			}
			set {
								try {
					this.obj.a(value);
				} catch (ipm80o ex) {
					throw new IPWorksSMIMEMimeException(ex);
				}
							}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[Description("Contains the encoded message text or a path to a file which contains the encoded message text.")]
		[Category("MIME")]
		public byte[] MessageB {
			get {
								return this.obj.k();
			}
			set {
								try {
					// The input is cloned, so later edits to the caller's array do not reach the
					// engine.
					this.obj.a(value != null? (byte[])value.Clone(): null);
				} catch (ipm80o ex) {
					throw new IPWorksSMIMEMimeException(ex);
				}
							}
		}
		
		[Category("MIME")]
		[DefaultValue("")]
		[Description("Contains the encoded message text or a path to a file which contains the encoded message text.")]
		[Browsable(true)]
		public string Message {
			get {
								// Text view of the same data as MessageB, converted in both
								// directions by ipm80a.a.
								return ipm80a.a(this.obj.k());
			}
			set {
								try {
					this.obj.a(ipm80a.a(value));
				} catch (ipm80o ex) {
					throw new IPWorksSMIMEMimeException(ex);
				}
							}
		}
		
		public void SetMessage(byte[] value, int offset, int length) {
			try {
				// The slice given by offset and length is built by ipm80dl.h and passed to the
				// same engine setter MessageB uses.
				this.obj.a(ipm80dl.h(value, offset, length));
			} catch (ipm80o ex) {
				throw new IPWorksSMIMEMimeException(ex);
			}
		}

		
		[Description("String version of the MIME message headers.")]
		[Category("MIME")]
		[Browsable(true)]
		[DefaultValue("")]
		public string MessageHeadersString {
			get {
								return this.obj.c();
			}
			set {
								try {
					this.obj.e(value);
				} catch (ipm80o ex) {
					throw new IPWorksSMIMEMimeException(ex);
				}
							}
		}
		
		
		// Runtime methods
		
		public String Config(String configurationString)
		{
			// On an instance whose constructor left rtk_pass false, the first call hands the
			// current rtk to helper a and sets the flag, so later calls skip it. Every method
			// below repeats this guard.
			if (!rtk_pass) {
				a(28, typeof(Mime), rtk);
				rtk_pass = true;
			}
			try {
				// Returns the engine's reply to the configuration string unchanged.
				return obj.ar(configurationString);
			} catch(ipm80o ex) {
				throw new IPWorksSMIMEMimeException(ex);
			}
		}
		
		public void DecodeFromFile()
		{
			if (!rtk_pass) {
				a(28, typeof(Mime), rtk);
				rtk_pass = true;
			}
			try {
				obj.b();
			} catch(ipm80o ex) {
				throw new IPWorksSMIMEMimeException(ex);
			}
		}
		
		public void DecodeFromStream(System.IO.Stream inputStream)
		{
			if (!rtk_pass) {
				a(28, typeof(Mime), rtk);
				rtk_pass = true;
			}
			try {
				// The stream is adapted by ipm80g.a before it is handed to the engine;
				// EncodeToStream does the same for output.
				obj.b(ipm80g.a(inputStream));
			} catch(ipm80o ex) {
				throw new IPWorksSMIMEMimeException(ex);
			}
		}
		
		public void DecodeFromString()
		{
			if (!rtk_pass) {
				a(28, typeof(Mime), rtk);
				rtk_pass = true;
			}
			try {
				obj.n();
			} catch(ipm80o ex) {
				throw new IPWorksSMIMEMimeException(ex);
			}
		}
		
		public void EncodeToFile()
		{
			if (!rtk_pass) {
				a(28, typeof(Mime), rtk);
				rtk_pass = true;
			}
			try {
				obj.l();
			} catch(ipm80o ex) {
				throw new IPWorksSMIMEMimeException(ex);
			}
		}
		
		public void EncodeToStream(System.IO.Stream outputStream)
		{
			if (!rtk_pass) {
				a(28, typeof(Mime), rtk);
				rtk_pass = true;
			}
			try {
				obj.c(ipm80g.a(outputStream));
			} catch(ipm80o ex) {
				throw new IPWorksSMIMEMimeException(ex);
			}
		}
		
		public void EncodeToString()
		{
			if (!rtk_pass) {
				a(28, typeof(Mime), rtk);
				rtk_pass = true;
			}
			try {
				obj.u();
			} catch(ipm80o ex) {
				throw new IPWorksSMIMEMimeException(ex);
			}
		}
		
		public void ResetData()
		{
			if (!rtk_pass) {
				a(28, typeof(Mime), rtk);
				rtk_pass = true;
			}
			try {
				obj.h();
			} catch(ipm80o ex) {
				throw new IPWorksSMIMEMimeException(ex);
			}
		}
		

	}

	/// <summary>
	/// License provider named on Mime's LicenseProvider attribute; it returns null only when
	/// context is null. At runtime, a saved key is wrapped in ipm80fn as NUL-terminated bytes in
	/// the default encoding and copied into the instance's RuntimeLicense. Otherwise it asks helper
	/// a for a key, saves any key found to the context, and returns an ipm80fn built from null.
	/// </summary>
	class MimeExtraValues : LicenseProvider {
		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions) {
			int err = 0;
			ipm80fn lic = null;
			if (null == context) return null;
			if (context.UsageMode == LicenseUsageMode.Runtime) {
				String s = context.GetSavedLicenseKey(type, null);
				if (null != s) {
					lic = new ipm80fn(System.Text.Encoding.Default.GetBytes(s + "\0"));
					// Requires the instance to be a Mime; any other type makes the cast throw.
					Mime c = (Mime)instance;
					c.RuntimeLicense = s;
				}
				if (null != lic)
					return lic;
			}

			if (null == lic) {
				String s = null;
				try {
					s = a(28, type, ref err);
				} catch (Exception) {}
				if (null != s) {
					context.SetSavedLicenseKey(type, s);
				}
				
			}
			return new ipm80fn(null);
		}
	}

    [ComVisible(false)]
	public class AboutMimeTypeEditor : ipm80by{
		public override Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value) {
			// Delegates editing to the base ipm80by editor, passing the same 28 used in the key
			// calls.
			return base.a(28, context, provider, value);
		}
	}
}
