namespace nsoftware.IPWorksSMIME {
	using System;
	using System.Runtime.Serialization;
	using System.Windows.Forms;
	using System.Drawing.Design;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Security.Permissions;
	using System.IO;
	using System.Xml.Serialization;
	using nsoftware.core;
	using nsoftware.core.j2cs;
	using nsoftware.async;
	/// <summary>A standard IPWorksSMIME Exception (SMIME specific).</summary>
	[Serializable]
	public class IPWorksSMIMESmimeException : IPWorksSMIMEException {
		public IPWorksSMIMESmimeException() : base() { }

		public IPWorksSMIMESmimeException(String msg) : base(msg) { }

		public IPWorksSMIMESmimeException(String msg, System.Exception e) : base(msg, e) { }

		protected IPWorksSMIMESmimeException(SerializationInfo info, StreamingContext context) : base(info, context) { }

		[SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter=true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context) {
			base.GetObjectData(info, context);
		}

		/// <summary>
		/// Each public Smime member converts ipm80o into this type; other exceptions pass through
		/// unchanged.
		/// </summary>
		internal IPWorksSMIMESmimeException(ipm80o e) : base(e) {}
	}

	/// <summary>
	///   The arguments for the OnError event handler.
	/// </summary>
	public class SmimeErrorEventArgs : EventArgs {
		/// <summary>
		/// Set inside the assembly before OnError is raised; handlers get read-only access.
		/// </summary>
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
		///   Creates a new SmimeErrorEventArgs object.
		/// </summary>
		public SmimeErrorEventArgs() {
		}
	}

	/// <summary>
	///   The arguments for the OnRecipientInfo event handler.
	/// </summary>
	public class SmimeRecipientInfoEventArgs : EventArgs {
		/// <summary>
		/// Both values stay null unless the component fills them before raising OnRecipientInfo.
		/// </summary>
		internal String _Issuer = null;
		/// <summary>
		///   Contains the Issuer about the event.
		/// </summary>
		public String Issuer {
			get { return _Issuer; }
		}

		internal String _SerialNumber = null;
		/// <summary>
		///   Contains the SerialNumber about the event.
		/// </summary>
		public String SerialNumber {
			get { return _SerialNumber; }
		}

		/// <summary>
		///   Creates a new SmimeRecipientInfoEventArgs object.
		/// </summary>
		public SmimeRecipientInfoEventArgs() {
		}
	}

	/// <summary>
	///   A component that implements SMIME.
	/// </summary>
	[LicenseProviderAttribute(typeof(SmimeExtraValues))]
	[DefaultEvent("OnRecipientInfo")]
	public class Smime : Component, ipm80dw {
		// define event handler signatures
		/// <summary>The OnError event handler signature.</summary>
		public delegate void OnErrorHandler(object sender, SmimeErrorEventArgs e);
		/// <summary>The OnRecipientInfo event handler signature.</summary>
		public delegate void OnRecipientInfoHandler(object sender, SmimeRecipientInfoEventArgs e);

		/// <summary>
		/// Every property and method forwards to this object.
		/// </summary>
		internal ipm80is obj;
		/// <summary>
		/// A single static token shared by all instances, so the same object is given to
		/// LockContext and UnlockContext.
		/// </summary>
		static readonly object licenseManagerLock = new Object();
		/// <summary>Creates an instance of the component.</summary>
		public Smime() : this((IContainer)null, (String)null) {}

		public Smime(String rtk) : this((IContainer)null, rtk) {}

		/// <summary>Creates an instance of the class, using the container provided.</summary>
		public Smime(IContainer container) : this(container, (String)null) {}

		private String rtk;
		private bool rtk_pass = false;
		public Smime(IContainer container, String rtk) {
			if (container != null) {
				// The component joins the container before setup, so the container holds it even
				// when later setup fails.
				container.Add(this);
			}
			try {
				// These defaults must match the DefaultValue attributes: DetachedSignature true,
				// EncryptingAlgorithm "3DES", IncludeCertificate true, IncludeChain false, empty
				// message, empty headers, SigningAlgorithm "SHA1". An ipm80o from any call is
				// swallowed, and the calls after it are skipped.
				obj = new ipm80is(this, this);
				obj.c(true);
				obj.g("3DES");
				obj.d(true);
				obj.e(false);
				obj.h(new byte[0]);
				obj.d("");
				obj.h("SHA1");
			}
			catch (ipm80o) {}
			// Set the runtime license if it applies.
			if (ipm80h4.a()) { rtk_pass = true; return; }
			// A key given to the constructor is checked at once; rtk_pass then spares every method
			// its first-call check.
			if (rtk != null) {
				this.rtk = rtk;
				ipm80bn.a(79, typeof(Smime), rtk);
				rtk_pass = true;
				return;
			}
			else if (GetHttpContext() != null &&
				LicenseManager.CurrentContext.UsageMode == LicenseUsageMode.Runtime) {
				lock (typeof(LicenseManager)) {
					LicenseContext licCtx = LicenseManager.CurrentContext;
					try {
						LicenseManager.CurrentContext = new ipm80go();
						LicenseManager.LockContext(licenseManagerLock);
						LicenseManager.Validate(typeof(Smime), this);
					}
					catch(Exception) {}
					finally {
						LicenseManager.UnlockContext(licenseManagerLock);
						LicenseManager.CurrentContext = licCtx;
					}
				}
			}
			else {
				// The returned License is kept so MyDispose can release it. rtk_pass stays false
				// on this path, so the first method call still runs its own check.
				lob = LicenseManager.Validate(typeof(Smime), this);
			}
		}
		
#region License Validation
		private static Object GetHttpContextBase() {
			return null;
		}
		private static Object GetHttpContext() {
			try {
				return GetHttpContextBase();
			} catch {
				return null;
			}
		}

		private License lob;
		/// <summary>
		/// Releases the license before obj; lob is cleared so a second call does not dispose it
		/// again.
		/// </summary>
		private void MyDispose() {
			if (lob != null) {
				lob.Dispose();
				lob = null;
			}
			obj.Dispose();
		}
 #endregion

		/// <summary>
		///   Runtime license key (derived automatically from the development license).
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Browsable(false)]
		[Category("SMIME")]
		[Description("Runtime license key (derived automatically from the development license).")]
		[DefaultValue("")]
		public String RuntimeLicense {
			get {
				// A cached non-empty key is returned without another lookup.
				if (rtk != null && rtk.Length > 0) return rtk;
				try {
					int ret_code = 0;
					rtk = ipm80bn.a(79, typeof(Smime), ref ret_code);
				}
				catch(Exception) {}
				// Never returns null: an empty or failed lookup gives "".
				return rtk == null ? "" : rtk;
			}
			set {
				// Null and "" are ignored. "-" is first stored by this line and then cleared by
				// the next, which leaves rtk null so the getter looks the key up again.
				if (value != null && value.Length > 0) rtk = value;
				if (value == "-") rtk = null;
			}
		}

		/// <summary>Disposes the object.</summary>
		protected override void Dispose(bool disposing) {
			try {
				// base.Dispose runs even if MyDispose throws.
				MyDispose();
			}
			finally {
				base.Dispose(disposing);
			}
			}

		/// <summary>
		///   Information about the component. Click to visit the product web page.
		/// </summary>
		[Editor(typeof(AboutSmimeTypeEditor), typeof(UITypeEditor))]
		[ParenthesizePropertyName(true)]
		[Description("Information about the component. Click to visit the product web page.")]
		[DefaultValue("IP*Works! S/MIME V8 - www.nsoftware.com")]
		public String About {
			// The getter is fixed; the empty setter lets the designer assign the property without
			// effect.
			get { return "IP*Works! S/MIME V8 [Build 4121]"; }
			set {}
		}

		#region Event Handling

		#region OnError
		/// <summary>
		///   Information about errors during data delivery.
		/// </summary>
		[Description("Information about errors during data delivery.")]
		public event OnErrorHandler OnError;

		#endregion

		#region InvokeTarget Property
		Control invoker = null;
		/// <summary>
		///   If set to a valid Control, all event calls are synchronized through it.
		/// </summary>
		[Description("If set to a valid Control, all event calls are synchronized through it.")]
		[DefaultValue(null)]
		[Browsable(true)]
		public Control InvokeThrough {
			get { return invoker; }
			// When set, event handlers run on this control's thread if InvokeRequired is true;
			// otherwise they run on the raising thread.
			set { invoker = value; }
		}

		#endregion
		#region SyncRoot Property
		/// <summary>
		///   Gets or sets an object that can be used to synchronize access to this component.
		/// </summary>
		[Description("Gets or sets an object that can be used to synchronize access to this component.")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Object SyncRoot {
			get { return obj.dw(); }
			set { obj.f(value); }
		}

		#endregion

		/// <summary>
		///   Fired for each recipient certificate of the encrypted message.
		/// </summary>
		[Description("Fired for each recipient certificate of the encrypted message.")]
		public event OnRecipientInfoHandler OnRecipientInfo;

		#endregion

		#region Event Invocation Methods

		/// <summary>
		/// Raises OnError. A handler exception becomes ipm80o with code -1 and is passed to obj.d
		/// instead of reaching the caller; for example "boom" becomes "External application error:
		/// boom".
		/// </summary>
		void ipm80dw.dv(int errorCode, String description) {
			if (OnError != null) {
				SmimeErrorEventArgs args = new SmimeErrorEventArgs();
				args._ErrorCode = errorCode;
				args._Description = description;
				try {
					if(invoker != null && invoker.InvokeRequired) {
						lock(this) {
							IAsyncResult result = invoker.BeginInvoke(OnError, new object[]{this, args});
							// Polls until the marshalled call finishes. EndInvoke then rethrows
							// any exception from the handler into the catch below.
							while (!result.IsCompleted) { ipm80gg.a(this, 10); }
							invoker.EndInvoke(result);
						}
					}
					else
						OnError(this, args);
				}
				catch (Exception e) {
					ipm80o adapt_e = new ipm80o(e, -1, "External application error: " + e.Message);
					obj.d(adapt_e);
				}
			}
			return;
		}

		/// <summary>
		/// Raises OnRecipientInfo once for each call. A handler exception is first reported through
		/// OnError, then passed to obj.d.
		/// </summary>
		void ipm80dw.dw(String issuer, String serialNumber) {
			if (OnRecipientInfo != null) {
				SmimeRecipientInfoEventArgs args = new SmimeRecipientInfoEventArgs();
				args._Issuer = issuer;
				args._SerialNumber = serialNumber;
				try {
					if(invoker != null && invoker.InvokeRequired) {
						lock(this) {
							IAsyncResult result = invoker.BeginInvoke(OnRecipientInfo, new object[]{this, args});
							while (!result.IsCompleted) { ipm80gg.a(this, 10); }
							invoker.EndInvoke(result);
						}
					}
					else
						OnRecipientInfo(this, args);
				}
				catch (Exception e) {
					ipm80o adapt_e = new ipm80o(e, -1, "External application error: " + e.Message);
					if (OnError != null) {
						SmimeErrorEventArgs errargs = new SmimeErrorEventArgs();
						errargs._ErrorCode = adapt_e.a();
						errargs._Description = adapt_e.b();
						// This OnError call runs on the current thread, not through InvokeThrough,
						// and an exception from it leaves the catch before obj.d runs.
						OnError(this, errargs);
					}
					obj.d(adapt_e);
				}
			}
			return;
		}
		#endregion

		#region Properties
		/// <summary>
		///   The current selected certificate.
		/// </summary>
		/// <remarks>
		///   This is the Certificate object to be used for message signing and/or encryption.
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description("The current selected certificate.")]
		[Editor(typeof(CertificateUITypeEditor), typeof(UITypeEditor))]
		[Browsable(true)]
		 [Category("SMIME")]
		public Certificate Certificate {
			get {
				ipm80d2 val = obj.ac();
				// Each get wraps the value in a new Certificate; null comes back as null.
				return val != null ? new Certificate(val) : null;
			}
			set {
				try {
					// Null clears the certificate; any other value is unwrapped before it is
					// stored.
					obj.b(value != null ? value.Unwrap() : null);
				}
				catch (ipm80o e) {
					throw new IPWorksSMIMESmimeException(e);
				}
			}
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		bool ShouldSerializeCertificate() { return (Certificate != null); }
		
		/// <summary>
		///   Collection of headers from the SMIME message.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description("Collection of headers from the SMIME message.")]
		[Browsable(false)]
		 [Category("SMIME")]
		public HeaderList MessageHeaders {
			get {
				// A new HeaderList is built on each get.
				return new HeaderList(obj.ai(), false);
			}
		}

		/// <summary>
		///   The collection of recipient certificates of the message.
		/// </summary>
		/// <remarks>
		///   Certificates are added to this collection using the AddRecipientCert method.
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description("The collection of recipient certificates of the message.")]
		[Browsable(false)]
		 [Category("SMIME")]
		public CertificateList RecipientCerts {
			get {
				return new CertificateList(obj.t(), false);
			}
		}

		/// <summary>
		///   Contains the certificate of the message signer.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description("Contains the certificate of the message signer.")]
		[Editor(typeof(CertificateUITypeEditor), typeof(UITypeEditor))]
		[Browsable(true)]
		 [Category("SMIME")]
		public Certificate SignerCert {
			get {
				ipm80d2 val = obj.x();
				return val != null ? new Certificate(val) : null;
			}
			set {
				try {
					obj.a(value != null ? value.Unwrap() : null);
				}
				catch (ipm80o e) {
					throw new IPWorksSMIMESmimeException(e);
				}
			}
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		bool ShouldSerializeSignerCert() { return (SignerCert != null); }

		/// <summary>
		///   The certificate chain of the signing certificate.
		/// </summary>
		 [Category("SMIME")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(false)]
		[Description("The certificate chain of the signing certificate.")]
		public CertificateList SignerCertChain {
			get {
				// The only list built with true as its second argument; RecipientCerts and
				// MessageHeaders pass false.
				return new CertificateList(obj.u(), true);
			}
		}

		/// <summary>
		///   Specifies whether to include a detached signature when signing a message.
		/// </summary>
		 [Category("SMIME")]
		[DefaultValue(true)]
		[Browsable(true)]
		[Description("Specifies whether to include a detached signature when signing a message.")]
		public bool DetachedSignature {
			get {
				return obj.s();
			}
			set {
				try {
					obj.c(value);
				}
				catch (ipm80o e) {
					throw new IPWorksSMIMESmimeException(e);
				}
			}
		}

		/// <summary>
		///   Textual description of the encrypting algorithm.
		/// </summary>
		[DefaultValue("3DES")]
		[Category("SMIME")]
		[Browsable(true)]
		[Description("Textual description of the encrypting algorithm.")]
		public string EncryptingAlgorithm {
			get {
				return obj.y();
			}
			set {
				try {
					obj.g(value);
				}
				catch (ipm80o e) {
					throw new IPWorksSMIMESmimeException(e);
				}
			}
		}

		/// <summary>
		///   Specifies whether to include the signer's certificate with the signed message.
		/// </summary>
		/// <remarks>
		///   This property determines whether or not the signer's certificate should be included when signing a message.
		/// </remarks>
		[Browsable(true)]
		[Category("SMIME")]
		[DefaultValue(true)]
		[Description("Specifies whether to include the signer's certificate with the signed message.")]
		public bool IncludeCertificate {
			get {
				return obj.v();
			}
			set {
				try {
					obj.d(value);
				}
				catch (ipm80o e) {
					throw new IPWorksSMIMESmimeException(e);
				}
			}
		}

		/// <summary>
		///   Specifies whether to include the signer's certificate chain with the signed message.
		/// </summary>
		/// <remarks>
		///   This property determines whether or not the certificate chain corresponding to the signer's certificate should be included within the message.
		/// </remarks>
		[DefaultValue(false)]
		[Category("SMIME")]
		[Browsable(true)]
		[Description("Specifies whether to include the signer's certificate chain with the signed message.")]
		public bool IncludeChain {
			get {
				return obj.z();
			}
			set {
				try {
					obj.e(value);
				}
				catch (ipm80o e) {
					throw new IPWorksSMIMESmimeException(e);
				}
			}
		}

		 [Category("SMIME")]
		[Description("The headers of the MIME entity inside the encrypted or signed message.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[DefaultValue("")]
		public string InternalHeaders {
			get {
				return obj.ae();
			}
			set {
				try {
					// obj.e(string) is a different overload from IncludeChain's obj.e(bool).
					obj.e(value);
				}
				catch (ipm80o e) {
					throw new IPWorksSMIMESmimeException(e);
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Category("SMIME")]
		[Description("The fully encoded or decoded S/MIME message.")]
		[Browsable(false)]
		public byte[] MessageB {
			get {
				return obj.ah();
			}
			set {
				try {
					// The array is cloned, so later changes the caller makes to it do not reach
					// the component.
					obj.h((value == null) ? null : (byte[])value.Clone());
				}
				catch (ipm80o e) {
					throw new IPWorksSMIMESmimeException(e);
				}
			}
		}

		/// <summary>
		///   The fully encoded or decoded S/MIME message.
		/// </summary>
		[Category("SMIME")]
		[Description("The fully encoded or decoded S/MIME message.")]
		[Browsable(true)]
		[DefaultValue("")]
		public string Message {
			get {
				return nsoftware.core.j2cs.ipm80a.a(obj.ah());
			}
			set {
				try {
					obj.h(nsoftware.core.j2cs.ipm80a.a(value));
				}
				catch (ipm80o e) {
					throw new IPWorksSMIMESmimeException(e);
				}
			}
		}

		public void SetMessage(byte[] value, int offset, int length) {
			try {
				// Only length bytes starting at offset are taken from value.
				obj.h(ipm80dl.h(value, offset, length));
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMESmimeException(e);
			}
		}

		/// <summary>
		///   Whether or not the current message is encrypted.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  	[Category("SMIME")]
		[Description("Whether or not the current message is encrypted.")]
		[DefaultValue(false)]
		[ReadOnly(true)]
		public bool MessageEncrypted {
			get {
				return obj.ab();
			}
		}

		/// <summary>
		///   String version of headers from the SMIME message.
		/// </summary>
		[Description("String version of headers from the SMIME message.")]
		[Category("SMIME")]
		[Browsable(true)]
		[DefaultValue("")]
		public string MessageHeadersString {
			get {
				return obj.ag();
			}
			set {
				try {
					// obj.d(string) is a different overload from IncludeCertificate's obj.d(bool)
					// and VerifySignature's obj.d().
					obj.d(value);
				}
				catch (ipm80o e) {
					throw new IPWorksSMIMESmimeException(e);
				}
			}
		}

		/// <summary>
		///   Whether or not the current message is signed.
		/// </summary>
		[Description("Whether or not the current message is signed.")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  	[Category("SMIME")]
		[DefaultValue(false)]
		[ReadOnly(true)]
		public bool MessageSigned {
			get {
				return obj.aa();
			}
		}

		/// <summary>
		///   Textual description of the signature hash algorithm.
		/// </summary>
		[DefaultValue("SHA1")]
		[Browsable(true)]
		[Category("SMIME")]
		[Description("Textual description of the signature hash algorithm.")]
		public string SigningAlgorithm {
			get {
				return obj.r();
			}
			set {
				try {
					// obj.h(string) is a different overload from MessageB's obj.h(byte[]) and
					// Encrypt's obj.h().
					obj.h(value);
				}
				catch (ipm80o e) {
					throw new IPWorksSMIMESmimeException(e);
				}
			}
		}

		#endregion
		#region Methods

		/// <summary>
		///   Add a recipient certificate to the S-MIME message.
		/// </summary>
		///
		/// <param name="certEncoded">The x509 certificate to add to the message.</param>
		/// <remarks>
		///   This method adds a certificate to the RecipientCerts collection.
		/// </remarks>
		public void AddRecipientCert(byte[] certEncoded) {
			// Every method checks the key on its first call when the constructor did not. rtk_pass
			// is set only after the check returns, so if the check throws it is tried again on the
			// next call. For example, the first Encrypt runs the check and a second Encrypt skips
			// it.
			if(!rtk_pass) {
				ipm80bn.a(79, typeof(Smime), rtk);
				rtk_pass = true;
			}
		  try {
				obj.a(certEncoded);
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMESmimeException(e);
			}
		}

		/// <summary>
		///   Set value(s) of one or more configuration settings.
		/// </summary>
		///
		/// <param name="configurationString">The string you want to set the configuration options to.</param>
		/// <returns>The previous value(s) of the configuration(s) you are setting.</returns>
		public string Config(string configurationString) {
			if(!rtk_pass) {
				ipm80bn.a(79, typeof(Smime), rtk);
				rtk_pass = true;
			}
		  try {
				// Returns the previous value or values of the settings named in the string.
				return obj.ar(configurationString);
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMESmimeException(e);
			}
		}

		/// <summary>
		///   Decrypt the current S-MIME message.
		/// </summary>
		public void Decrypt() {
			if(!rtk_pass) {
				ipm80bn.a(79, typeof(Smime), rtk);
				rtk_pass = true;
			}
		  try {
				obj.f();
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMESmimeException(e);
			}
		}

		/// <summary>
		///   Decrypt the current S-MIME message and verify its signature.
		/// </summary>
		public void DecryptAndVerifySignature() {
			if(!rtk_pass) {
				ipm80bn.a(79, typeof(Smime), rtk);
				rtk_pass = true;
			}
		  try {
				obj.l();
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMESmimeException(e);
			}
		}

		/// <summary>
		///   Decrypts the S-MIME message in the input file into the output file.
		/// </summary>
		public void DecryptFile(string inputFile, string outputFile) {
			if(!rtk_pass) {
				ipm80bn.a(79, typeof(Smime), rtk);
				rtk_pass = true;
			}
		  try {
				obj.dl(inputFile, outputFile);
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMESmimeException(e);
			}
		}

		/// <summary>
		///   Encrypt the current message.
		/// </summary>
		///
		/// <remarks>
		///   See also:
		///     EncryptingAlgorithm, IncludeChain, RecipientCerts
		/// </remarks>
		public void Encrypt() {
			if(!rtk_pass) {
				ipm80bn.a(79, typeof(Smime), rtk);
				rtk_pass = true;
			}
		  try {
				obj.h();
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMESmimeException(e);
			}
		}

		/// <summary>
		///   Encrypts the message in the input file into the output file.
		/// </summary>
		public void EncryptFile(string inputFile, string outputFile) {
			if(!rtk_pass) {
				ipm80bn.a(79, typeof(Smime), rtk);
				rtk_pass = true;
			}
		  try {
				obj.dm(inputFile, outputFile);
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMESmimeException(e);
			}
		}

		/// <summary>
		///   After decryption a call to this method will call the OnRecipientInfo event, once for each recipient in the encrypted message.
		/// </summary>
		/// <remarks>
		///   This method causes the OnRecipientInfo event to be fired once for each recipient in the encrypted message.
		/// </remarks>
		public void GetRecipientInfo() {
			if(!rtk_pass) {
				ipm80bn.a(79, typeof(Smime), rtk);
				rtk_pass = true;
			}
		  try {
				// OnRecipientInfo fires once for each recipient during this call, so handlers must
				// be attached before calling it.
				obj.i();
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMESmimeException(e);
			}
		}

		/// <summary>
		///   Reset the state of the SMIME component.
		/// </summary>
		public void Reset() {
			if(!rtk_pass) {
				ipm80bn.a(79, typeof(Smime), rtk);
				rtk_pass = true;
			}
		  try {
				obj.m();
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMESmimeException(e);
			}
		}

		/// <summary>
		///   This method sets the stream the SMIME component reads its input from.
		/// </summary>
		///
		/// <param name="inputStream">The desired input stream.</param>
		public void SetInputStream(Stream inputStream) {
			if(!rtk_pass) {
				ipm80bn.a(79, typeof(Smime), rtk);
				rtk_pass = true;
			}
		  try {
				obj.a(ipm80g.a(inputStream));
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMESmimeException(e);
			}
		}

		/// <summary>
		///   This method sets the stream the SMIME component writes its output to.
		/// </summary>
		///
		/// <param name="outputStream">The desired output stream.</param>
		public void SetOutputStream(Stream outputStream) {
			if(!rtk_pass) {
				ipm80bn.a(79, typeof(Smime), rtk);
				rtk_pass = true;
			}
		  try {
				obj.b(ipm80g.a(outputStream));
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMESmimeException(e);
			}
		}

		/// <summary>
		///   Sign an S-MIME message.
		/// </summary>
		public void Sign() {
			if(!rtk_pass) {
				ipm80bn.a(79, typeof(Smime), rtk);
				rtk_pass = true;
			}
		  try {
				obj.n();
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMESmimeException(e);
			}
		}
		/// <summary>
		///   Sign and Encrypt an S-MIME message.
		/// </summary>
		public void SignAndEncrypt() {
			if(!rtk_pass) {
				ipm80bn.a(79, typeof(Smime), rtk);
				rtk_pass = true;
			}
		  try {
				obj.g();
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMESmimeException(e);
			}
		}

		/// <summary>
		///    Verify the signature on a signed S-MIME message.
		/// </summary>
		///
		/// <remarks>
		///   See Also:
		///     DecryptAndVerifySignature
		///     SignAndEncrypt
		/// </remarks>
		public void VerifySignature() {
			if(!rtk_pass) {
				ipm80bn.a(79, typeof(Smime), rtk);
				rtk_pass = true;
			}
		  try {
				obj.d();
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMESmimeException(e);
			}
		}

	#endregion
	}
}
