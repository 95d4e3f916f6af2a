using System;
using System.ComponentModel;
using System.Security.Permissions;
using System.Windows.Forms;

namespace nsoftware.IPWorksSMIME {




  #region Event Handler Declarations

    /// <summary>
    /// Arguments for OnCertChain. Fields are internal and filled only by Certmgr before the event
    /// fires, so handlers see read-only values.
    /// </summary>
    public class CertmgrCertChainEventArgs : System.EventArgs {
      internal byte[] _CertEncodedB;
        /// <summary>
        ///   The current certificate as DER encoded. Read-only.
        /// </summary>
        public byte[] CertEncodedB {
          get { return _CertEncodedB; }
        }

      internal string _CertSubject;
        /// <summary>
        ///   The certificate subject (owner) name. Read-only.
        /// </summary>
        public string CertSubject {
          get { return _CertSubject; }
        }

      internal string _CertIssuer;
        /// <summary>
        ///   The certificate issuer name. Read-only.
        /// </summary>
        public string CertIssuer {
          get { return _CertIssuer; }
        }

      internal string _CertSerialNumber;
        /// <summary>
        ///   The certificate serial number, zero padded. Read-only.
        /// </summary>
        public string CertSerialNumber {
          get { return _CertSerialNumber; }
        }

      internal int _TrustStatus;
        /// <summary>
        ///   Indicates whether or not the chain has been validated.  Read-only
        /// </summary>
        public int TrustStatus {
          get { return _TrustStatus; }
        }

      internal int _TrustInfo;
        /// <summary>
        ///   Provides information about a certificate chain. Read-only.
        /// </summary>
        public int TrustInfo {
          get { return _TrustInfo; }
        }

    }

    /// <summary>
    /// Arguments for OnCertList, filled by Certmgr before the event fires. HasPrivateKey is the
    /// only bool in this set.
    /// </summary>
    public class CertmgrCertListEventArgs : System.EventArgs {
      internal byte[] _CertEncodedB;
        /// <summary>
        ///   The certificate encoded as a base64 stream. Read-only.
        /// </summary>
        public byte[] CertEncodedB {
          get { return _CertEncodedB; }
        }

      internal string _CertSubject;
        /// <summary>
        ///   The certificate subject (owner) name. Read-only.
        /// </summary>
        public string CertSubject {
          get { return _CertSubject; }
        }

      internal string _CertIssuer;
        /// <summary>
        ///   The certificate issuer name. Read-only.
        /// </summary>
        public string CertIssuer {
          get { return _CertIssuer; }
        }

      internal string _CertSerialNumber;
        /// <summary>
        ///   The certificate serial number, zero padded. Read-only.
        /// </summary>
        public string CertSerialNumber {
          get { return _CertSerialNumber; }
        }

      internal bool _HasPrivateKey;
        /// <summary>
        ///   Set to true if the certificate has an associated private key. Read-only.
        /// </summary>
        public bool HasPrivateKey {
          get { return _HasPrivateKey; }
        }

    }

    /// <summary>
    /// Shared by OnError whether the error comes from the core or from a handler that threw.
    /// Handler failures arrive with ErrorCode -1.
    /// </summary>
    public class CertmgrErrorEventArgs : System.EventArgs {
      internal int _ErrorCode;
        /// <summary>
        ///   The code associated with the error. Read-only.
        /// </summary>
        public int ErrorCode {
          get { return _ErrorCode; }
        }

      internal string _Description;
        /// <summary>
        ///   A description of the error. Read-only.
        /// </summary>
        public string Description {
          get { return _Description; }
        }

    }

    /// <summary>
    /// Arguments for OnKeyList. KeyType and KeyLen are passed through as plain ints without range
    /// checks.
    /// </summary>
    public class CertmgrKeyListEventArgs : System.EventArgs {
      internal string _KeyContainer;
        /// <summary>
        ///   The key container name.
        /// </summary>
        public string KeyContainer {
          get { return _KeyContainer; }
        }

      internal int _KeyType;
        /// <summary>
        ///   Key Type.
        /// </summary>
        public int KeyType {
          get { return _KeyType; }
        }

      internal string _AlgId;
        /// <summary>
        ///   Algorithm ID.
        /// </summary>
        public string AlgId {
          get { return _AlgId; }
        }

      internal int _KeyLen;
        /// <summary>
        ///   Key Length.
        /// </summary>
        public int KeyLen {
          get { return _KeyLen; }
        }

    }

    /// <summary>
    /// One store name per OnStoreList call.
    /// </summary>
    public class CertmgrStoreListEventArgs : System.EventArgs {
      internal string _CertStore;
        /// <summary>
        ///   An X.509 certificate store. Read-only.
        /// </summary>
        public string CertStore {
          get { return _CertStore; }
        }

    }

  #endregion

	/// <summary>
	///   The Certmgr component enables access to X.509 certificates and associated key storage.
	/// </summary>
	/// <include file='Certmgr.xml' path='Class[@name="Certmgr"]/(FirstSTAThreadException|LicenseIntroblurb|InvokeMethodCatches|InvokeMethodEventCatches)'/>
	[LicenseProvider(typeof(CertmgrExtraValues)), DefaultEvent("OnStoreList")]
  public class Certmgr : System.ComponentModel.Component, nsoftware.core.ipm80eu {
    /// <summary>
    /// Always returns null, and the wrapper below also turns any throw into null.
    /// </summary>
    static private Object GetHttpContextBase() { return null; }
    static private object GetHttpContext() { try { return GetHttpContextBase(); } catch { return null; } }
    internal nsoftware.core.ipm80cj obj;
    private static readonly Object licenseManagerLock = new Object();
    private string rtk;
    private System.ComponentModel.License lob;
        /// <summary>
        /// All constructors funnel into the two-argument one, so container registration and license
        /// handling happen in one place.
        /// </summary>
        public Certmgr() : this(null, null) {}
  public Certmgr(string rtk) : this(null, rtk) {}

    public Certmgr(System.ComponentModel.IContainer container) : this(container, null) {}

    private bool rtk_pass = false;

    public Certmgr(System.ComponentModel.IContainer container, string rtk) {

      // Registering with the container first lets it dispose this component even if a later step
      // fails.
      if (container != null) container.Add(this);

      try {
      obj = new nsoftware.core.ipm80cj(this, this);
      // These starting values must match the DefaultValue attributes ("MY", "") so the designer
      // only serializes properties that were changed.
      obj.b(nsoftware.core.ipm80dl.f("MY"));
      obj.h("");
      obj.b(0);
      }
      catch(nsoftware.core.ipm80o) { }

      // rtk_pass records whether the license step is done. When it is false, the first public
      // method call performs the step instead.
      if (!nsoftware.core.ipm80h4.a()) {
        rtk_pass = true;
      }else if (rtk != null) {
        // An explicit key is kept so RuntimeLicense returns it and later lazy checks can reuse it.
        this.rtk = rtk;
        nsoftware.core.ipm80bn.a(57, typeof(Certmgr), rtk);
        rtk_pass = true;
      }
      else if (GetHttpContext() != null && System.ComponentModel.LicenseManager.CurrentContext.UsageMode == System.ComponentModel.LicenseUsageMode.Runtime) {
         lock (typeof(System.ComponentModel.LicenseManager)) {
          System.ComponentModel.LicenseContext prevContext = System.ComponentModel.LicenseManager.CurrentContext;
          try {
            System.ComponentModel.LicenseManager.CurrentContext = new nsoftware.core.ipm80go();
            System.ComponentModel.LicenseManager.LockContext(licenseManagerLock);
            System.ComponentModel.LicenseManager.Validate(typeof(Certmgr), this);
          }catch (Exception){ }
          finally {
            System.ComponentModel.LicenseManager.UnlockContext(licenseManagerLock);
            System.ComponentModel.LicenseManager.CurrentContext = prevContext;
          }
         }
		   }else {
			  // LicenseManager.Validate throws LicenseException when the provider returns no
			  // license. The returned license is held until dispose. rtk_pass stays false here, so
			  // the first method call still runs the lazy check.
			  lob = System.ComponentModel.LicenseManager.Validate(typeof(Certmgr), this);
		   }
    }
    /// <summary>
    /// lob is nulled after disposal so a second Dispose does not dispose it again. obj is disposed
    /// on every call.
    /// </summary>
    private void MyDispose() {
      if (lob != null) { lob.Dispose(); lob = null; }
      obj.Dispose();
    }

    [Browsable(false)]
    [Category("CertMgr")]
    [DefaultValue("")]
    [Description("Runtime license key (derived automatically from the development license).")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public string RuntimeLicense {
      get {
        // A non-empty cached key wins; derivation is attempted only when none is cached.
        if (rtk != null && rtk.Length > 0) return rtk;
        try {
          int rtLicCheck = 0;
          // Failures while deriving are swallowed, so the getter never throws and returns ""
          // rather than null.
          rtk = nsoftware.core.ipm80bn.a(57, typeof(Certmgr), ref rtLicCheck);
        } catch (Exception) { }
        return rtk == null ? "" : rtk;
      }
      set {
        // null and "" leave the current key unchanged. Only "-" clears it, which makes the next
        // get try derivation again.
        if (value != null && value.Length > 0) rtk = value;
        if (value == "-") rtk = null;
      }
    }
    protected override void Dispose(bool disposing) {
      // finally ensures base.Dispose runs, removing the component from its container, even if
      // MyDispose throws.
      try {
        MyDispose();
      } finally {
        base.Dispose(disposing);
      }
    }
	[ParenthesizePropertyName(true)]
	[Editor(typeof(AboutCertmgrTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
	[DefaultValue("IP*Works! S/MIME V8 - www.nsoftware.com")]
	[Description("Information about the component. Click to visit the product web page.")]
	
	public string About {
	  // The getter always returns this fixed build string. The empty setter only lets the designer
	  // assign the property.
	  get { return "IP*Works! S/MIME V8 [Build 4121]"; }
	  set { }

	}

	// Events
    /// <summary>
    ///   Shows the certificate chain for the certificate (see the ShowCertificateChain method).
    /// </summary>
    [Description("Shows the certificate chain for the certificate (see the ShowCertificateChain method).")]
public event OnCertChainHandler OnCertChain;
    /// <summary>
    ///   Lists the certificates in a store (see the ListStoreCertificates method).
    /// </summary>
    [Description("Lists the certificates in a store (see the ListStoreCertificates method).")]
public event OnCertListHandler OnCertList;
    /// <summary>
    ///   Information about errors during data delivery.
    /// </summary>
    [Description("Information about errors during data delivery.")]
public event OnErrorHandler OnError;
    /// <summary>
    ///   Lists the keysets in a CSP (see the ListKeys method).
    /// </summary>
    [Description("Lists the keysets in a CSP (see the ListKeys method).")]
public event OnKeyListHandler OnKeyList;
    /// <summary>
    ///   Lists the system certificate stores (see the ListCertificateStores and ListMachineStores methods).
    /// </summary>
    [Description("Lists the system certificate stores (see the ListCertificateStores and ListMachineStores methods).")]
public event OnStoreListHandler OnStoreList;

	// InvokeThrough

    private Control invoker;
    /// <summary>
    /// Events are marshalled only when the control reports InvokeRequired. On the control's own
    /// thread, handlers run directly.
    /// </summary>
    [DefaultValue(null)]
    [Browsable(true)]
    [Description("If set to a valid Control, all event calls are synchronized through it.")]
    public Control InvokeThrough {
      get { return invoker; }
      set { invoker = value; }
    }

	// SyncObject

    [Browsable(false)]
    [Description("Gets or sets an object that can be used to synchronize access to this component.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Object SyncRoot {
      get { return obj.dw(); }
        // The setter requires obj to be an ipm80h4; the cast throws InvalidCastException
        // otherwise.
        set { ((nsoftware.core.ipm80h4)obj).f(value); }
    }

    /// <summary>
    /// Core callback for each certificate in a chain. Args are built only when a handler is
    /// attached, so unhandled events cost nothing.
    /// </summary>
    void nsoftware.core.ipm80eu.bw(byte[] certEncoded, string certSubject, string certIssuer,
      string certSerialNumber, int trustStatus, int trustInfo) {

      if (OnCertChain != null) {
        CertmgrCertChainEventArgs e = new CertmgrCertChainEventArgs();
        e._CertEncodedB = certEncoded;
        e._CertSubject = certSubject;
        e._CertIssuer = certIssuer;
        e._CertSerialNumber = certSerialNumber;
        e._TrustStatus = trustStatus;
        e._TrustInfo = trustInfo;
        try {
          if (invoker != null && invoker.InvokeRequired) {
            // lock(this) allows only one marshalled event per component to be pending at a time.
            // The loop waits, calling ipm80gg.a with 10 between checks, until the control's thread
            // has run the handler.
            lock(this) {
              IAsyncResult r = invoker.BeginInvoke(OnCertChain, new Object[]{this, e});
              while (!r.IsCompleted) {
				nsoftware.core.ipm80gg.a(this, 10);
              }
              // EndInvoke rethrows an exception raised by the handler on the other thread, so it
              // reaches the catch below.
              invoker.EndInvoke(r);
            }
          }else {
            OnCertChain(this, e);
          }
        } catch (Exception ex) {
		  // A handler exception becomes code -1 with a prefixed message. For example, "boom"
		  // becomes "External application error: boom". This OnError call runs on the current
		  // thread, not through InvokeThrough.
		  nsoftware.core.ipm80o exc = new nsoftware.core.ipm80o(ex, -1, "External application error: " + ex.Message);
		  if (OnError != null) {
			  CertmgrErrorEventArgs err = new CertmgrErrorEventArgs();
					  err._ErrorCode = exc.a();
					  err._Description = exc.b();
			  OnError(this, err);
			}
			// Passed to the core after OnError regardless of whether an OnError handler exists.
			obj.d(exc);
		}
	  }
    }

    /// <summary>
    /// Same dispatch pattern as the chain callback, for each certificate listed from the store.
    /// </summary>
    void nsoftware.core.ipm80eu.bx(byte[] certEncoded, string certSubject, string certIssuer,
      string certSerialNumber, bool hasPrivateKey) {

      if (OnCertList != null) {
        CertmgrCertListEventArgs e = new CertmgrCertListEventArgs();
        e._CertEncodedB = certEncoded;
        e._CertSubject = certSubject;
        e._CertIssuer = certIssuer;
        e._CertSerialNumber = certSerialNumber;
        e._HasPrivateKey = hasPrivateKey;
        try {
          if (invoker != null && invoker.InvokeRequired) {
            lock(this) {
              IAsyncResult r = invoker.BeginInvoke(OnCertList, new Object[]{this, e});
              while (!r.IsCompleted) {
				nsoftware.core.ipm80gg.a(this, 10);
              }
              invoker.EndInvoke(r);
            }
          }else {
            OnCertList(this, e);
          }
        } catch (Exception ex) {
		  nsoftware.core.ipm80o exc = new nsoftware.core.ipm80o(ex, -1, "External application error: " + ex.Message);
		  if (OnError != null) {
			  CertmgrErrorEventArgs err = new CertmgrErrorEventArgs();
					  err._ErrorCode = exc.a();
					  err._Description = exc.b();
			  OnError(this, err);
			}
			obj.d(exc);
		}
	  }
    }

    /// <summary>
    /// When the OnError handler itself throws, the exception goes only to obj.d. Raising OnError
    /// again from here could loop.
    /// </summary>
    void nsoftware.core.ipm80eu.by(int errorCode, string description) {
      if (OnError != null) {
        CertmgrErrorEventArgs e = new CertmgrErrorEventArgs();
        e._ErrorCode = errorCode;
        e._Description = description;
        try {
          if (invoker != null && invoker.InvokeRequired) {
            lock(this) {
              IAsyncResult r = invoker.BeginInvoke(OnError, new Object[]{this, e});
              while (!r.IsCompleted) {
				nsoftware.core.ipm80gg.a(this, 10);
              }
              invoker.EndInvoke(r);
            }
          }else {
            OnError(this, e);
          }
        } catch (Exception ex) {
			nsoftware.core.ipm80o exc = new nsoftware.core.ipm80o(ex, -1, "External application error: " + ex.Message);
			obj.d(exc);
		}
	  }
    }

    /// <summary>
    /// Same dispatch pattern, once per keyset found.
    /// </summary>
    void nsoftware.core.ipm80eu.bz(string keyContainer, int keyType, string algId, int keyLen) {

      if (OnKeyList != null) {
        CertmgrKeyListEventArgs e = new CertmgrKeyListEventArgs();
        e._KeyContainer = keyContainer;
        e._KeyType = keyType;
        e._AlgId = algId;
        e._KeyLen = keyLen;
        try {
          if (invoker != null && invoker.InvokeRequired) {
            lock(this) {
              IAsyncResult r = invoker.BeginInvoke(OnKeyList, new Object[]{this, e});
              while (!r.IsCompleted) {
				nsoftware.core.ipm80gg.a(this, 10);
              }
              invoker.EndInvoke(r);
            }
          }else {
            OnKeyList(this, e);
          }
        } catch (Exception ex) {
		  nsoftware.core.ipm80o exc = new nsoftware.core.ipm80o(ex, -1, "External application error: " + ex.Message);
		  if (OnError != null) {
			  CertmgrErrorEventArgs err = new CertmgrErrorEventArgs();
					  err._ErrorCode = exc.a();
					  err._Description = exc.b();
			  OnError(this, err);
			}
			obj.d(exc);
		}
	  }
    }

    /// <summary>
    /// Same dispatch pattern, once per store name.
    /// </summary>
    void nsoftware.core.ipm80eu.b0(string certStore) {

      if (OnStoreList != null) {
        CertmgrStoreListEventArgs e = new CertmgrStoreListEventArgs();
        e._CertStore = certStore;
        try {
          if (invoker != null && invoker.InvokeRequired) {
            lock(this) {
              IAsyncResult r = invoker.BeginInvoke(OnStoreList, new Object[]{this, e});
              while (!r.IsCompleted) {
				nsoftware.core.ipm80gg.a(this, 10);
              }
              invoker.EndInvoke(r);
            }
          }else {
            OnStoreList(this, e);
          }
        } catch (Exception ex) {
		  nsoftware.core.ipm80o exc = new nsoftware.core.ipm80o(ex, -1, "External application error: " + ex.Message);
		  if (OnError != null) {
			  CertmgrErrorEventArgs err = new CertmgrErrorEventArgs();
					  err._ErrorCode = exc.a();
					  err._Description = exc.b();
			  OnError(this, err);
			}
			obj.d(exc);
		}
	  }
    }
    /// <summary>
    ///   The current selected certificate.
    /// </summary>
    /// <include file='Certmgr.xml' path='Class[@name="Certmgr"]/Property[@name="Cert"]/*'/>
    [Category("CertMgr")]
    [Description("The current selected certificate.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Browsable(true)]
    [Editor(typeof(CertificateUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public Certificate Cert {
      get {
        // A new Certificate wrapper is created on every get; null means no certificate is
        // selected.
        nsoftware.core.ipm80d2 v = obj.h();
        return v != null ? new Certificate(v) : null;
      }
      set {
        try {
          // Assigning null clears the selection.
          obj.a(value != null ? value.Unwrap() : null);
        }catch(nsoftware.core.ipm80o ex) {
          throw new IPWorksSMIMECertmgrException(ex);        }
      }
    }
    [EditorBrowsable(EditorBrowsableState.Never)]
    private bool ShouldSerializeCert() {
      return this.Cert != null ? true : false;
    }

    /// <summary>
    ///   A list of extensions used by the currently selected certificate.
    /// </summary>
    /// <include file='Certmgr.xml' path='Class[@name="Certmgr"]/Property[@name="CertExtensions"]/*'/>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Browsable(false)]
    [Description("A list of extensions used by the currently selected certificate.")]
    [Category("CertMgr")]
    public CertExtensionList CertExtensions {
      // Each get builds a new list over obj.f(); the second argument is false.
      get { return new CertExtensionList(obj.f(), false); }
    }

    /// <summary>
    ///   The certificate store to search for certificates.
    /// </summary>
    /// <include file='Certmgr.xml' path='Class[@name="Certmgr"]/Property[@name="CertStoreB"]/*'/>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Category("CertMgr")]
    [Browsable(false)]
    [Description("The certificate store to search for certificates.")]
    public byte[] CertStoreB {
        get {
          return obj.q();
        }
        set {
          try {
            // The value is cloned so later changes to the caller's array do not alter the stored
            // store name.
            obj.b(value != null ? (byte[])value.Clone() : null);
          }catch(nsoftware.core.ipm80o ex) {
            throw new IPWorksSMIMECertmgrException(ex);          }
        }
    }

    /// <summary>
    ///   The certificate store to search for certificates.
    /// </summary>
    /// <include file='Certmgr.xml' path='Class[@name="Certmgr"]/Property[@name="CertStore"]/*'/>
    [Category("CertMgr")]
    [Description("The certificate store to search for certificates.")]
    [DefaultValue("MY")]
    [Browsable(true)]
    public string CertStore {
        // Shares storage with CertStoreB; this view converts the same bytes to and from a string.
        get {
          return nsoftware.core.j2cs.ipm80a.a(obj.q());
        }
        set {
          try {
            obj.b(nsoftware.core.j2cs.ipm80a.a(value));
          }catch(nsoftware.core.ipm80o ex) {
            throw new IPWorksSMIMECertmgrException(ex);          }
        }
    }
    /// <summary>
    /// Sets the store from a slice: length bytes starting at offset.
    /// </summary>
    public void SetCertStore(Byte[] value, int offset, int length) {
      try {
      obj.b(nsoftware.core.ipm80dl.h(value, offset, length));
      }catch(nsoftware.core.ipm80o ex) {
        throw new IPWorksSMIMECertmgrException(ex);      }
    }

    /// <summary>
    ///   The password for the certificate store (if any).
    /// </summary>
    /// <include file='Certmgr.xml' path='Class[@name="Certmgr"]/Property[@name="CertStorePassword"]/*'/>
    [Category("CertMgr")]
    [Description("The password for the certificate store (if any).")]
    [DefaultValue("")]
    [Browsable(true)]
    public string CertStorePassword {
        get {
          return obj.k();
        }
        set {
          try {
            obj.h(value);
          }catch(nsoftware.core.ipm80o ex) {
            throw new IPWorksSMIMECertmgrException(ex);          }
        }
    }

    /// <summary>
    ///   The type of certificate store for CertStore.
    /// </summary>
    /// <include file='Certmgr.xml' path='Class[@name="Certmgr"]/Property[@name="CertStoreType"]/*'/>
    [Category("CertMgr")]
    [Description("The type of certificate store for CertStore.")]
    [DefaultValue(CertStoreTypes.cstUser)]
    [Browsable(true)]
    public CertStoreTypes CertStoreType {
        get {
          // The stored int is cast back without validation. Values outside CertStoreTypes come
          // back as undefined enum values.
          return (CertStoreTypes) obj.e();
        }
        set {
          try {
            // The enum's int value is passed on unchecked.
            obj.b((int) value);
          }catch(nsoftware.core.ipm80o ex) {
            throw new IPWorksSMIMECertmgrException(ex);          }
        }
    }

    /* methods */

    public string Config(string configurationString) {
      // Every public method below opens with this lazy license step. It runs at most once per
      // instance, because the flag is set after the first call. Core errors of type ipm80o are
      // rethrown as IPWorksSMIMECertmgrException.
      if (!rtk_pass) {
        nsoftware.core.ipm80bn.a(57, typeof(Certmgr), rtk);
        rtk_pass = true;
      }
      try {
        return obj.ar(configurationString);
      } catch(nsoftware.core.ipm80o ex) {
        throw new IPWorksSMIMECertmgrException(ex);
      }
    }

    /// <summary>
    ///   This method creates a new certificate (identity) and saves it to a certificate store.
    /// </summary>
    /// <include file='Certmgr.xml' path='Class[@name="Certmgr"]/Method[@name="CreateCertificate"]/Overload[@name="true"]/*'/>
    public void CreateCertificate(string certSubject, int serialNumber) {
      if (!rtk_pass) {
        nsoftware.core.ipm80bn.a(57, typeof(Certmgr), rtk);
        rtk_pass = true;
      }
      try {
        obj.a(certSubject, serialNumber);
      } catch(nsoftware.core.ipm80o ex) {
        throw new IPWorksSMIMECertmgrException(ex);
      }
    }

    /// <summary>
    ///   Creates a new key set and saves it to the CSP.
    /// </summary>
    /// <include file='Certmgr.xml' path='Class[@name="Certmgr"]/Method[@name="CreateKey"]/Overload[@name="true"]/*'/>
    public void CreateKey(string keyName) {
      if (!rtk_pass) {
        nsoftware.core.ipm80bn.a(57, typeof(Certmgr), rtk);
        rtk_pass = true;
      }
      try {
        obj.a(keyName);
      } catch(nsoftware.core.ipm80o ex) {
        throw new IPWorksSMIMECertmgrException(ex);
      }
    }

    /// <summary>
    ///   This method deletes the current certificate in the certificate store.
    /// </summary>
    /// <include file='Certmgr.xml' path='Class[@name="Certmgr"]/Method[@name="DeleteCertificate"]/Overload[@name="true"]/*'/>
    public void DeleteCertificate() {
      if (!rtk_pass) {
        nsoftware.core.ipm80bn.a(57, typeof(Certmgr), rtk);
        rtk_pass = true;
      }
      try {
        obj.c();
      } catch(nsoftware.core.ipm80o ex) {
        throw new IPWorksSMIMECertmgrException(ex);
      }
    }

    /// <summary>
    ///   Deletes a keyset.
    /// </summary>
    /// <include file='Certmgr.xml' path='Class[@name="Certmgr"]/Method[@name="DeleteKey"]/Overload[@name="true"]/*'/>
    public void DeleteKey(string keyName) {
      if (!rtk_pass) {
        nsoftware.core.ipm80bn.a(57, typeof(Certmgr), rtk);
        rtk_pass = true;
      }
      try {
        obj.d(keyName);
      } catch(nsoftware.core.ipm80o ex) {
        throw new IPWorksSMIMECertmgrException(ex);
      }
    }

    /// <summary>
    ///   Exports the current certificate (with private key) to a PFX file.
    /// </summary>
    /// <include file='Certmgr.xml' path='Class[@name="Certmgr"]/Method[@name="ExportCertificate"]/Overload[@name="true"]/*'/>
    public void ExportCertificate(string PFXFile, string password) {
      if (!rtk_pass) {
        nsoftware.core.ipm80bn.a(57, typeof(Certmgr), rtk);
        rtk_pass = true;
      }
      try {
        obj.b(PFXFile, password);
      } catch(nsoftware.core.ipm80o ex) {
        throw new IPWorksSMIMECertmgrException(ex);
      }
    }

    /// <summary>
    ///   The method generates a Certification Signing Request (CSR) for a certificate.
    /// </summary>
    /// <include file='Certmgr.xml' path='Class[@name="Certmgr"]/Method[@name="GenerateCSR"]/Overload[@name="true"]/*'/>
    public string GenerateCSR(string certSubject, string keyName) {
      if (!rtk_pass) {
        nsoftware.core.ipm80bn.a(57, typeof(Certmgr), rtk);
        rtk_pass = true;
      }
      try {
        return obj.a(certSubject, keyName);
      } catch(nsoftware.core.ipm80o ex) {
        throw new IPWorksSMIMECertmgrException(ex);
      }
    }

    /// <summary>
    ///   This method imports a certificate (with private key) from a PFX file (PKCS#12 format).
    /// </summary>
    /// <include file='Certmgr.xml' path='Class[@name="Certmgr"]/Method[@name="ImportCertificate"]/Overload[@name="true"]/*'/>
    public void ImportCertificate(string PFXFile, string password, string subject) {
      if (!rtk_pass) {
        nsoftware.core.ipm80bn.a(57, typeof(Certmgr), rtk);
        rtk_pass = true;
      }
      try {
        obj.a(PFXFile, password, subject);
      } catch(nsoftware.core.ipm80o ex) {
        throw new IPWorksSMIMECertmgrException(ex);
      }
    }

    /// <summary>
    ///   This method imports a Base64-encoded CSR that has been signed by a Certificate Authority (CA).
    /// </summary>
    /// <include file='Certmgr.xml' path='Class[@name="Certmgr"]/Method[@name="ImportSignedCSR"]/Overload[@name="true"]/*'/>
    public void ImportSignedCSR(byte[] signedCSR, string keyName) {
      if (!rtk_pass) {
        nsoftware.core.ipm80bn.a(57, typeof(Certmgr), rtk);
        rtk_pass = true;
      }
      try {
        obj.a(signedCSR, keyName);
      } catch(nsoftware.core.ipm80o ex) {
        throw new IPWorksSMIMECertmgrException(ex);
      }
    }

    /// <summary>
    ///   This method issues a certificate to be saved in the user's certificate store.
    /// </summary>
    /// <include file='Certmgr.xml' path='Class[@name="Certmgr"]/Method[@name="IssueCertificate"]/Overload[@name="true"]/*'/>
    public void IssueCertificate(string certSubject, int serialNumber) {
      if (!rtk_pass) {
        nsoftware.core.ipm80bn.a(57, typeof(Certmgr), rtk);
        rtk_pass = true;
      }
      try {
        obj.b(certSubject, serialNumber);
      } catch(nsoftware.core.ipm80o ex) {
        throw new IPWorksSMIMECertmgrException(ex);
      }
    }

    /// <summary>
    /// Per the OnStoreList description, OnStoreList fires for each store; the core's string result
    /// is also returned.
    /// </summary>
    public string ListCertificateStores() {
      if (!rtk_pass) {
        nsoftware.core.ipm80bn.a(57, typeof(Certmgr), rtk);
        rtk_pass = true;
      }
      try {
        return obj.d();
      } catch(nsoftware.core.ipm80o ex) {
        throw new IPWorksSMIMECertmgrException(ex);
      }
    }

    /// <summary>
    ///   Cause the Key event to fire for each key set in the CSP.
    /// </summary>
    /// <include file='Certmgr.xml' path='Class[@name="Certmgr"]/Method[@name="ListKeys"]/Overload[@name="true"]/*'/>
    public string ListKeys() {
      if (!rtk_pass) {
        nsoftware.core.ipm80bn.a(57, typeof(Certmgr), rtk);
        rtk_pass = true;
      }
      try {
        return obj.i();
      } catch(nsoftware.core.ipm80o ex) {
        throw new IPWorksSMIMECertmgrException(ex);
      }
    }

    /// <summary>
    /// Machine-level counterpart of ListCertificateStores; results come through OnStoreList as
    /// well.
    /// </summary>
    public string ListMachineStores() {
      if (!rtk_pass) {
        nsoftware.core.ipm80bn.a(57, typeof(Certmgr), rtk);
        rtk_pass = true;
      }
      try {
        return obj.s();
      } catch(nsoftware.core.ipm80o ex) {
        throw new IPWorksSMIMECertmgrException(ex);
      }
    }

    /// <summary>
    ///   Cause the Certificate event to fire for each certificate in the CertStore.
    /// </summary>
    /// <include file='Certmgr.xml' path='Class[@name="Certmgr"]/Method[@name="ListStoreCertificates"]/Overload[@name="true"]/*'/>
    public string ListStoreCertificates() {
      if (!rtk_pass) {
        nsoftware.core.ipm80bn.a(57, typeof(Certmgr), rtk);
        rtk_pass = true;
      }
      try {
        return obj.m();
      } catch(nsoftware.core.ipm80o ex) {
        throw new IPWorksSMIMECertmgrException(ex);
      }
    }

    /// <summary>
    ///   Loads a certificate from disk using the ".cer" or ".pfx" formats.
    /// </summary>
    /// <include file='Certmgr.xml' path='Class[@name="Certmgr"]/Method[@name="ReadCertificate"]/Overload[@name="true"]/*'/>
    public void ReadCertificate(string fileName) {
      if (!rtk_pass) {
        nsoftware.core.ipm80bn.a(57, typeof(Certmgr), rtk);
        rtk_pass = true;
      }
      try {
        obj.c(fileName);
      } catch(nsoftware.core.ipm80o ex) {
        throw new IPWorksSMIMECertmgrException(ex);
      }
    }

    /// <summary>
    ///   Resets the component's configuration properties.
    /// </summary>
    /// <include file='Certmgr.xml' path='Class[@name="Certmgr"]/Method[@name="Reset"]/Overload[@name="true"]/*'/>
    public void Reset() {
      if (!rtk_pass) {
        nsoftware.core.ipm80bn.a(57, typeof(Certmgr), rtk);
        rtk_pass = true;
      }
      try {
        obj.g();
      } catch(nsoftware.core.ipm80o ex) {
        throw new IPWorksSMIMECertmgrException(ex);
      }
    }

    /// <summary>
    ///   Saves a certificate to disk using the ".cer" or ".pfx" formats.
    /// </summary>
    /// <include file='Certmgr.xml' path='Class[@name="Certmgr"]/Method[@name="SaveCertificate"]/Overload[@name="true"]/*'/>
    public void SaveCertificate(string fileName) {
      if (!rtk_pass) {
        nsoftware.core.ipm80bn.a(57, typeof(Certmgr), rtk);
        rtk_pass = true;
      }
      try {
        obj.e(fileName);
      } catch(nsoftware.core.ipm80o ex) {
        throw new IPWorksSMIMECertmgrException(ex);
      }
    }

    /// <summary>
    ///   Cause the CertChain event to fire for each certificate in the current certificate's chain.
    /// </summary>
    /// <include file='Certmgr.xml' path='Class[@name="Certmgr"]/Method[@name="ShowCertificateChain"]/Overload[@name="true"]/*'/>
    public string ShowCertificateChain() {
      if (!rtk_pass) {
        nsoftware.core.ipm80bn.a(57, typeof(Certmgr), rtk);
        rtk_pass = true;
      }
      try {
        return obj.r();
      } catch(nsoftware.core.ipm80o ex) {
        throw new IPWorksSMIMECertmgrException(ex);
      }
    }

    /// <summary>
    ///   This method signs a CSR with the Certificate Authority indicated in the CertStore and CertStoreType properties.
    /// </summary>
    /// <include file='Certmgr.xml' path='Class[@name="Certmgr"]/Method[@name="SignCSR"]/Overload[@name="true"]/*'/>
    public string SignCSR(byte[] CSR, int serialNumber) {
      if (!rtk_pass) {
        nsoftware.core.ipm80bn.a(57, typeof(Certmgr), rtk);
        rtk_pass = true;
      }
      try {
        // The int serial is widened to long, so sign is kept: -1 becomes -1L.
        return obj.a(CSR, (long)serialNumber);
      } catch(nsoftware.core.ipm80o ex) {
        throw new IPWorksSMIMECertmgrException(ex);
      }
    }

    /// <summary>
    ///   Shows the certificate chain for the certificate (see the ShowCertificateChain method).
    /// </summary>
    public delegate void OnCertChainHandler(object sender, CertmgrCertChainEventArgs e);

    /// <summary>
    ///   Lists the certificates in a store (see the ListStoreCertificates method).
    /// </summary>
    public delegate void OnCertListHandler(object sender, CertmgrCertListEventArgs e);

    /// <summary>
    ///   Information about errors during data delivery.
    /// </summary>
    public delegate void OnErrorHandler(object sender, CertmgrErrorEventArgs e);

    /// <summary>
    ///   Lists the keysets in a CSP (see the ListKeys method).
    /// </summary>
    public delegate void OnKeyListHandler(object sender, CertmgrKeyListEventArgs e);

    /// <summary>
    ///   Lists the system certificate stores (see the ListCertificateStores and ListMachineStores methods).
    /// </summary>
    public delegate void OnStoreListHandler(object sender, CertmgrStoreListEventArgs e);

  }

  /// <summary>
  /// License provider named by Certmgr's LicenseProvider attribute and consulted by
  /// LicenseManager.Validate.
  /// </summary>
  internal class CertmgrExtraValues : LicenseProvider {
    public override System.ComponentModel.License GetLicense(System.ComponentModel.LicenseContext context, Type type, 
      object instance, bool allowExceptions) { 
      int rtLicCheck = 0;
      nsoftware.core.ipm80fn coreLicense = null;
      // A null license makes LicenseManager.Validate throw LicenseException.
      if (null == context) return null;      
      else if (context.UsageMode == System.ComponentModel.LicenseUsageMode.Runtime) {
        string rtk = context.GetSavedLicenseKey(type, null);
        if (rtk != null) { 
          // The key is encoded with the system default code page plus a trailing NUL. For example,
          // "AB" becomes bytes 'A', 'B', 0.
          coreLicense = new nsoftware.core.ipm80fn(System.Text.Encoding.Default.GetBytes(rtk + "\0")); 
          // instance must be a Certmgr; any other type throws InvalidCastException here.
          Certmgr p = (Certmgr) instance;
          p.RuntimeLicense = rtk; 
        }
		if(coreLicense != null) {   return coreLicense; }
      }
      if(coreLicense == null) {
	      string rtk = null; 
	      try { 
	        rtk = nsoftware.core.ipm80bn.a(57, type, ref rtLicCheck); 
	      } catch (Exception) { } 
          // Storing the derived key lets a later runtime call read it back through
          // GetSavedLicenseKey.
          if(rtk != null) { context.SetSavedLicenseKey(type, rtk); }
      }     
      // Past the null-context check, a license object is always returned, so Validate does not
      // throw on these paths.
      return new nsoftware.core.ipm80fn(null);
    }
  }
}
