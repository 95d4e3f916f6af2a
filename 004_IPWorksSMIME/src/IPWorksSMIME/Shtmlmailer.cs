using System;
using System.ComponentModel;
using System.IO;
using nsoftware.core;
using nsoftware.core.j2cs;
namespace nsoftware.IPWorksSMIME {
  /// <summary>
  /// LicenseManager.Validate in the constructor looks up this attribute on the type to pick the
  /// license provider, so it must stay on the class. Every property and method forwards to obj, and
  /// several members cast obj to ipm80h4, ipm80fk or ipm80ht, so obj has to implement all of them.
  /// </summary>
  [System.ComponentModel.LicenseProvider(typeof(ShtmlmailerExtraValues))]
  [System.ComponentModel.DefaultEventAttribute("OnTransfer")]
  public class Shtmlmailer : Component, ipm80ip {
    #region Fields
    internal ipm80gs obj;
    /// <summary>
    /// LockContext and UnlockContext must be given the same object. This one is static, so every
    /// instance locks and unlocks with the same key.
    /// </summary>
    private static readonly object licenseManagerLock = new object();
    #endregion
    private static object GetHttpContextBase() {
      return null;
    }
    /// <summary>
    /// Any failure while probing is treated the same as having no HTTP context.
    /// </summary>
    private static object GetHttpContext() {
      try {
        return GetHttpContextBase();
      } catch {
        return null;
      }
    }
    #region Lifecycle
    /// <summary>
    /// All the shorter constructors chain to the (container, rtk) constructor, so setup and the
    /// license check happen in one place.
    /// </summary>
    public Shtmlmailer() : this(null, null) {
    }
    public Shtmlmailer(string rtk) : this(null, rtk) {
    }
    public Shtmlmailer(IContainer container) : this(container, null) {
    }
    private bool rtk_pass = false;
    /// <summary>
    /// The license path is decided in order. If ipm80h4.a() is true, the check passes at once.
    /// Otherwise an explicit rtk is used if given. Otherwise the HTTP-context path runs, and
    /// failing that, LicenseManager.Validate.
    /// </summary>
    public Shtmlmailer(IContainer container, string rtk) {
      // Adding the component to the container lets the container dispose it along with everything
      // else it holds.
      if (container != null) container.Add(this);
      try {
        // These calls set obj to the same values the DefaultValue attributes declare:
        // AuthMechanism 0, "3DES", ParseHTML true, "SHA1", Timeout 60, and empty strings. Designer
        // serialization leaves out a property whose value equals its DefaultValue, so if one side
        // changes, the other must change too. MailPort, LocalHost, MessageDate, MessageId,
        // OtherHeaders, Password and User are not set here, so they keep whatever obj starts with.
        obj = new ipm80gs(this, this);
        obj.b8(0);
        obj.m("");
        obj.aa("");
        obj.ae("");
        // Many obj members are overloads picked by argument type. b(string) is
        // EncryptingAlgorithm, b(bool) is ParseHTML and b() is Sign. Likewise o(0) sets Importance
        // while o("") would set Command. Changing a literal's type here silently targets a
        // different member.
        obj.b("3DES");
        obj.s("");
        obj.f("");
        obj.o(0);
        obj.a(false);
        obj.q("");
        obj.g("");
        obj.d("");
        obj.b(true);
        obj.i(0);
        obj.af("");
        obj.u("");
        obj.t("");
        obj.j(0);
        obj.a("SHA1");
        obj.ah("");
        obj.bd(60);
      }
      catch (ipm80o) { }
      if (ipm80h4.a()) rtk_pass = true;
      else if (rtk != null) {
        this.rtk = rtk;
        // rtk is stored and passed to ipm80bn.a with the same arguments the method gate uses.
        // Setting rtk_pass here means that gate never runs again for this instance.
        ipm80bn.a(42, typeof(Shtmlmailer), rtk);
        rtk_pass = true;
      }
      else if (GetHttpContext() != null && LicenseManager.CurrentContext.UsageMode == LicenseUsageMode.Runtime) {
        // Setting the context happens before LockContext, and UnlockContext happens before the
        // context is restored. The CurrentContext setter throws while the context is locked, so
        // swapping this order breaks both steps. Locking on typeof(LicenseManager) serializes this
        // swap across instances and threads.
        lock (typeof(LicenseManager)) {
        LicenseContext oldContext = LicenseManager.CurrentContext;
        try {
          LicenseManager.CurrentContext = new ipm80go();
          LicenseManager.LockContext(licenseManagerLock);
          LicenseManager.Validate(typeof(Shtmlmailer), this);
        }
        catch (Exception) {
        }
        finally {
          LicenseManager.UnlockContext(licenseManagerLock);
          LicenseManager.CurrentContext = oldContext;
        }
        }
      }
      else lob = LicenseManager.Validate(typeof(Shtmlmailer), this);
    }
    /// <summary>
    /// lob is nulled after disposal, so a second call does not dispose the License twice.
    /// </summary>
    private void MyDispose() {
      if (lob != null) {
        lob.Dispose();
        lob = null;
      }
      obj.Dispose();
    }
    private string rtk = null;
    [BrowsableAttribute(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [DefaultValue("")]
    [Category("SHTMLMailer")]
    [Description("Runtime license key (derived automatically from the development license).")]
    public string RuntimeLicense {
      // Reading with no key stored tries to derive one from ipm80bn.a and caches the result in
      // rtk. A failed derivation is swallowed, and the getter returns "" rather than null.
      get { if (rtk != null && rtk.Length > 0) return rtk; else try { int rdt = 0; rtk = ipm80bn.a(42, typeof(Shtmlmailer), ref rdt); } catch(Exception) {} return rtk==null?"":rtk; }
      // Null or empty values are ignored and the current key is kept. "-" clears the key to null,
      // so the next read derives it again.
      set { if (value != null && value.Length > 0) rtk = value; if (value == "-") rtk = null; }
    }
    private License lob = null;
    /// <summary>
    /// base.Dispose runs in finally, so the component is still released from its container even if
    /// disposing obj throws.
    /// </summary>
    protected override void Dispose(bool disposing) {
      try {
        MyDispose();
      }
      finally {
        base.Dispose(disposing);
      }
    }
    #endregion
    #region Properties
    [EditorAttribute(typeof(AboutShtmlmailerTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [ParenthesizePropertyName(true)]
    [DefaultValue("IP*Works! S/MIME V8 - www.nsoftware.com")]
    [Description("Information about the component. Click to visit the product web page.")]
    public string About {
      // The getter always returns the fixed build string. The setter does nothing; it exists only
      // so the designer can show the property and open its editor.
      get { return "IP*Works! S/MIME V8 [Build 4121]"; }
      set { }
    }
  #region EventClasses
  /// <summary>
  ///     The OnConnectionStatus event is fired when a connection status occurs.
  ///  </summary>
  public delegate void OnConnectionStatusHandler(object sender, ShtmlmailerConnectionStatusEventArgs e);
  /// <summary>
  ///     The OnEndTransfer event is fired when the message text has finished transferring.
  ///  </summary>
  public delegate void OnEndTransferHandler(object sender, ShtmlmailerEndTransferEventArgs e);
  /// <summary>
  ///     The OnError event is fired when information is received about errors during data delivery.
  ///  </summary>
  public delegate void OnErrorHandler(object sender, ShtmlmailerErrorEventArgs e);
  /// <summary>
  ///     The OnPITrail event traces the commands sent to the mail server, and the respective replies.
  ///  </summary>
  public delegate void OnPITrailHandler(object sender, ShtmlmailerPITrailEventArgs e);
  /// <summary>
  ///     The OnStartTransfer event is fired when the message text has begun transferring.
  ///  </summary>
  public delegate void OnStartTransferHandler(object sender, ShtmlmailerStartTransferEventArgs e);
  /// <summary>
  ///     The OnTransfer event is fired during the message text's transfer to the mail server.
  ///  </summary>
  public delegate void OnTransferHandler(object sender, ShtmlmailerTransferEventArgs e);
  #endregion
    /// <summary>
    ///     The OnConnectionStatus event is fired when a connection occurs.
    ///  </summary>
    [Description("Fired to indicate changes in connection state.")]
    public event OnConnectionStatusHandler OnConnectionStatus;
    /// <summary>
    ///     The OnEndTransfer event is fired when the message text has finished transferring.
    ///  </summary>
    [Description("Fired when the message text completes transferring.")]
    public event OnEndTransferHandler OnEndTransfer;
    /// <summary>
    ///     The OnError event is fired when information is received about errors during data delivery.
    ///  </summary>
    [Description("Information about errors during data delivery.")]
    public event OnErrorHandler OnError;
    /// <summary>
    ///     The OnPITrail event traces the commands sent to the mail server, and the respective replies.
    ///  </summary>
    [Description("Traces the commands sent to the mail server, and the respective replies.")]
    public event OnPITrailHandler OnPITrail;
    /// <summary>
    ///     The OnStartTransfer event is fired when the message text has begun transferring.
    ///  </summary>
    [Description("Fired when the message text starts transferring.")]
    public event OnStartTransferHandler OnStartTransfer;
    /// <summary>
    ///     The OnTransfer event is fired during the message text's transfer to the mail server.
    ///  </summary>
    [Description("Fired while the message text gets transferred to MailServer.")]
    public event OnTransferHandler OnTransfer;
    #region Events
    /// <summary>
    /// With no control set, event handlers run on whatever thread the engine raises them from.
    /// </summary>
    private System.Windows.Forms.Control invoker = null;
    [Description("If set to a valid Control, all event calls are synchronized through it.")]
    [DefaultValue(null)]
    [Browsable(true)]
    public System.Windows.Forms.Control InvokeThrough {
      get { return invoker; }
      set { invoker = value; }
    }
    /// <summary>
    /// All six event dispatchers follow one pattern. Nothing is built when no handler is attached.
    /// </summary>
    void core.ipm80aa.a(String connectionEvent, int statusCode, String description) {
      if (OnConnectionStatus != null) {
        ShtmlmailerConnectionStatusEventArgs e = new ShtmlmailerConnectionStatusEventArgs(connectionEvent, statusCode, description);
        try {
          // When marshalling, the caller loops on ipm80gg.a(this, 10) until the UI thread finishes
          // the handler. EndInvoke then rethrows any handler exception into the catch below.
          // lock(this) lets only one marshalled event wait at a time.
          if (invoker != null && invoker.InvokeRequired) { lock (this) { IAsyncResult ar = invoker.BeginInvoke(OnConnectionStatus, new object[] { this,  e });while (!ar.IsCompleted) { nsoftware.core.ipm80gg.a(this, 10); } invoker.EndInvoke(ar); ;} }
          else OnConnectionStatus(this, e);
        } catch (Exception e3) {
          // A handler exception becomes an ipm80o with code -1 and the prefix "External
          // application error: ". For example, a handler throwing "bad path" is reported as (-1,
          // "External application error: bad path").
          ipm80o e2 = new ipm80o(e3, -1, "External application error: " + e3.Message);
          // This OnError call is direct rather than marshalled, so it runs on the engine's thread
          // even when InvokeThrough is set. The error is handed to obj only after OnError returns.
          if (OnError != null) {
            ShtmlmailerErrorEventArgs e4 = new ShtmlmailerErrorEventArgs(e2.a(), e2.b());
            OnError(this, e4);
          }
          ((ipm80h4)obj).d(e2);
        }
      }
    }
    void core.ipm80aa.b(int direction) {
      if (OnEndTransfer != null) {
        ShtmlmailerEndTransferEventArgs e = new ShtmlmailerEndTransferEventArgs(direction);
        try {
          if (invoker != null && invoker.InvokeRequired) { lock (this) { IAsyncResult ar = invoker.BeginInvoke(OnEndTransfer, new object[] { this,  e });while (!ar.IsCompleted) { nsoftware.core.ipm80gg.a(this, 10); } invoker.EndInvoke(ar); ;} }
          else OnEndTransfer(this, e);
        } catch (Exception e3) {
          ipm80o e2 = new ipm80o(e3, -1, "External application error: " + e3.Message);
          if (OnError != null) {
            ShtmlmailerErrorEventArgs e4 = new ShtmlmailerErrorEventArgs(e2.a(), e2.b());
            OnError(this, e4);
          }
          ((ipm80h4)obj).d(e2);
        }
      }
    }
    void core.ipm80aa.a(int errorCode, String description) {
      if (OnError != null) {
        ShtmlmailerErrorEventArgs e = new ShtmlmailerErrorEventArgs(errorCode, description);
        try {
          // When OnError itself throws, it is not raised again, so a failing error handler cannot
          // recurse. The exception goes straight to obj.
          if (invoker != null && invoker.InvokeRequired) { lock (this) { IAsyncResult ar = invoker.BeginInvoke(OnError, new object[] { this,  e });while (!ar.IsCompleted) { nsoftware.core.ipm80gg.a(this, 10); } invoker.EndInvoke(ar); ;} }
          else OnError(this, e);
        } catch (Exception e3) {
          ipm80o e2 = new ipm80o(e3, -1, "External application error: " + e3.Message);
          ((ipm80h4)obj).d(e2);
        }
      }
    }
    void core.ipm80aa.b(int direction, String message) {
      if (OnPITrail != null) {
        ShtmlmailerPITrailEventArgs e = new ShtmlmailerPITrailEventArgs(direction, message);
        try {
          if (invoker != null && invoker.InvokeRequired) { lock (this) { IAsyncResult ar = invoker.BeginInvoke(OnPITrail, new object[] { this,  e });while (!ar.IsCompleted) { nsoftware.core.ipm80gg.a(this, 10); } invoker.EndInvoke(ar); ;} }
          else OnPITrail(this, e);
        } catch (Exception e3) {
          ipm80o e2 = new ipm80o(e3, -1, "External application error: " + e3.Message);
          if (OnError != null) {
            ShtmlmailerErrorEventArgs e4 = new ShtmlmailerErrorEventArgs(e2.a(), e2.b());
            OnError(this, e4);
          }
          ((ipm80h4)obj).d(e2);
        }
      }
    }
    void core.ipm80aa.a(int direction) {
      if (OnStartTransfer != null) {
        ShtmlmailerStartTransferEventArgs e = new ShtmlmailerStartTransferEventArgs(direction);
        try {
          if (invoker != null && invoker.InvokeRequired) { lock (this) { IAsyncResult ar = invoker.BeginInvoke(OnStartTransfer, new object[] { this,  e });while (!ar.IsCompleted) { nsoftware.core.ipm80gg.a(this, 10); } invoker.EndInvoke(ar); ;} }
          else OnStartTransfer(this, e);
        } catch (Exception e3) {
          ipm80o e2 = new ipm80o(e3, -1, "External application error: " + e3.Message);
          if (OnError != null) {
            ShtmlmailerErrorEventArgs e4 = new ShtmlmailerErrorEventArgs(e2.a(), e2.b());
            OnError(this, e4);
          }
          ((ipm80h4)obj).d(e2);
        }
      }
    }
    void core.ipm80aa.a(int direction, long bytesTransferred, int percentDone) {
      if (OnTransfer != null) {
        ShtmlmailerTransferEventArgs e = new ShtmlmailerTransferEventArgs(direction, bytesTransferred, percentDone);
        try {
          if (invoker != null && invoker.InvokeRequired) { lock (this) { IAsyncResult ar = invoker.BeginInvoke(OnTransfer, new object[] { this,  e });while (!ar.IsCompleted) { nsoftware.core.ipm80gg.a(this, 10); } invoker.EndInvoke(ar); ;} }
          else OnTransfer(this, e);
        } catch (Exception e3) {
          ipm80o e2 = new ipm80o(e3, -1, "External application error: " + e3.Message);
          if (OnError != null) {
            ShtmlmailerErrorEventArgs e4 = new ShtmlmailerErrorEventArgs(e2.a(), e2.b());
            OnError(this, e4);
          }
          ((ipm80h4)obj).d(e2);
        }
      }
    }
    #endregion
    #region Control Support
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [BrowsableAttribute(false)]
    [Description("Gets or sets an object that can be used to synchronize access to this component.")]
    public object SyncRoot {
      // The getter and setter reach different interfaces of the same obj: dw() directly, and f()
      // through ipm80h4.
      get { return obj.dw(); }
      set { ((ipm80h4)obj).f(value); }
    }
    #endregion
    #endregion
    #region Collections
    /// <summary>The paths of files to attach to the message.</summary>
    [Description("The paths of files to attach to the message.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Browsable(false)]
    #pragma warning disable 1591
    [Category("SHTMLMailer")]
    #pragma warning restore 1591
    public FileAttachmentList Attachments {
      // Each read builds a new list wrapper over obj.r(). Nothing is cached here, so two reads
      // give distinct wrapper objects over the same source.
      get { return new FileAttachmentList(obj.r(), false); }
    }
    /// <summary>The current selected certificate.</summary>
    [Description("The current selected certificate.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Browsable(true)]
    #pragma warning disable 1591
    [Category("SHTMLMailer")]
    [EditorAttribute(typeof(CertificateUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
    #pragma warning restore 1591
    public Certificate Certificate {
      // A null from obj becomes a null Certificate. A non-null value is wrapped in a new
      // Certificate on every read.
      get { ipm80d2 val = obj.f();
        return (val != null) ? new Certificate(val) : null; }
      // A null value is forwarded as null and is not rejected. Engine errors come back as
      // IPWorksSMIMEShtmlmailerException, like every setter here.
      set { try { obj.a(value != null ? value.Unwrap() : null); }
        catch (ipm80o e) { throw new IPWorksSMIMEShtmlmailerException(e); } }
    }
    #pragma warning disable 1591
    [EditorBrowsableAttribute(EditorBrowsableState.Never)]
    private bool ShouldSerializeCertificate() {
      return (Certificate != null);
    }
    #pragma warning restore 1591
    /// <summary>A set of properties related to firewall access.</summary>
    [Description("A set of properties related to firewall access.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Browsable(true)]
    #pragma warning disable 1591
    [Category("SHTMLMailer")]
    #pragma warning restore 1591
    public Firewall Firewall {
      get { ipm80a9 val = obj.c7();
        return (val != null) ? new Firewall(val) : null; }
      // The setter goes through ipm80fk while the getter calls c7() on obj directly.
      set { try { ((ipm80fk)obj).a(value != null ? value.Unwrap() : null); }
        catch (ipm80o e) { throw new IPWorksSMIMEShtmlmailerException(e); } }
    }
    #pragma warning disable 1591
    [EditorBrowsableAttribute(EditorBrowsableState.Never)]
    private bool ShouldSerializeFirewall() {
      return (Firewall != null);
    }
    #pragma warning restore 1591
    /// <summary>The embedded images in the HTML message.</summary>
    [Description("The embedded images in the HTML message.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Browsable(true)]
    #pragma warning disable 1591
    [Category("SHTMLMailer")]
    #pragma warning restore 1591
    public HTMLImageList Images {
      // This list wrapper is also rebuilt on each read.
      get { return new HTMLImageList(obj.j(), false); }
    }
    /// <summary>The collection of recipients of the message.</summary>
    [Description("The collection of recipients of the message.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Browsable(true)]
    #pragma warning disable 1591
    [Category("SHTMLMailer")]
    #pragma warning restore 1591
    public MessageRecipientList MessageRecipients {
      get { return new MessageRecipientList(obj.z(), false); }
    }
    #endregion

    #region Properties.Properties
    /// <summary>Used when connecting to the mail server.</summary>
    [DefaultValue(ShtmlmailerAuthMechanisms.amUserPassword)]
    [Description("Used when connecting to the mail server.")]
    [Browsable(true)]
    #pragma warning disable 1591
    [Category("SHTMLMailer")]
    #pragma warning restore 1591
    public ShtmlmailerAuthMechanisms AuthMechanism {
      // The int from obj is cast without a range check. A value outside the enum comes through as
      // an unnamed ShtmlmailerAuthMechanisms value rather than failing.
      get { return (ShtmlmailerAuthMechanisms)obj.b5(); }
      // The enum's numeric value goes to obj unchanged, so the enum numbers must match the
      // engine's.
      set { try { obj.b8((int)value); }
      catch (ipm80o e) { throw new IPWorksSMIMEShtmlmailerException(e); } }
    }
    /// <summary>A comma separated list of addresses for blind carbon copies (optional).</summary>
    /// <remarks>
    ///     This is a comma-delimited string of email addresses to BCC to.  Email addresses are defined in the format specified in RFC 822. Each email address is separated by either a space or a comma.  All email addresses contained in this property will receive a carbon copy of this message and will not be aware that the message was also sent to other people.  To send to multiple people the addresses must be either comma- or whitespace-delimited.  Angle brackets are not required.
    /// </remarks>
    [DefaultValue("")]
    [Description("A comma separated list of addresses for blind carbon copies (optional).")]
    [Browsable(true)]
    #pragma warning disable 1591
    [Category("SHTMLMailer")]
    #pragma warning restore 1591
    public string BCc {
      get { return obj.bd(); }
      set { try { obj.m(value); }
      catch (ipm80o e) { throw new IPWorksSMIMEShtmlmailerException(e); } }
    }
    /// <summary>A comma separated list of addresses for carbon copies (optional).</summary>
    /// <remarks>
    ///     This is a comma-delimited string of email addresses to CC to.  Email addresses are defined in the format specified in RFC 822. Each email address is separated by either a space or a comma.  All email addresses contained in this property will receive a carbon copy of this message.  If multiple people it must be either comma- or whitespace-delimited.  Angle brackets are not required.
    /// </remarks>
    [DefaultValue("")]
    [Description("A comma separated list of addresses for carbon copies (optional).")]
    [Browsable(true)]
    #pragma warning disable 1591
    [Category("SHTMLMailer")]
    #pragma warning restore 1591
    public string Cc {
      get { return obj.ak(); }
      set { try { obj.aa(value); }
      catch (ipm80o e) { throw new IPWorksSMIMEShtmlmailerException(e); } }
    }
    /// <summary> This property is not available. </summary>
    [DefaultValue("")]
    [Description("Used to send additional commands directly to the server.")]
    [Browsable(false)]
    #pragma warning disable 1591
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Category("SHTMLMailer")]
    #pragma warning restore 1591
    public string Command {
      // Reads always return "". Only the setter reaches obj.
      get { return ""; }
      set { try { obj.o(value); }
      catch (ipm80o e) { throw new IPWorksSMIMEShtmlmailerException(e); } }
    }
    /// <summary>Shows whether the component is connected.</summary>
    /// <remarks>
    ///     A True value for this property indicates that the component is currently connected to the server.
    /// </remarks>
    [DefaultValue(false)]
    [Description("Shows whether the component is connected.")]
    [Browsable(false)]
    #pragma warning disable 1591
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Category("SHTMLMailer")]
    #pragma warning restore 1591
    public bool Connected {
      get { return obj.cv(); }
      set { try { ((ipm80fk)obj).k(value); }
      catch (ipm80o e) { throw new IPWorksSMIMEShtmlmailerException(e); } }
    }
    /// <summary>Email address to send to which to send a delivery notification.</summary>
    /// <remarks>
    ///     If this property contains a non-blank value, a delivery notification will be sent to the address listed in this property.		
    /// </remarks>
    [DefaultValue("")]
    [Description("Email address to send to which to send a delivery notification.")]
    [Browsable(true)]
    #pragma warning disable 1591
    [Category("SHTMLMailer")]
    #pragma warning restore 1591
    public string DeliveryNotificationTo {
      get { return obj.ag(); }
      set { try { obj.ae(value); }
      catch (ipm80o e) { throw new IPWorksSMIMEShtmlmailerException(e); } }
    }
    /// <summary>Textual description of the encrypting algorithm.</summary>
    /// <remarks>
    ///     In some cases, many encrypting algorithms may be supported on a system.
    ///     This property serves to determine exactly which one will be used to encrypt messages.
    /// </remarks>
    [DefaultValue("3DES")]
    [Description("Textual description of the encrypting algorithm.")]
    [Browsable(true)]
    #pragma warning disable 1591
    [Category("SHTMLMailer")]
    #pragma warning restore 1591
    public string EncryptingAlgorithm {
      get { return obj.h(); }
      set { try { obj.b(value); }
      catch (ipm80o e) { throw new IPWorksSMIMEShtmlmailerException(e); } }
    }
    /// <summary>The email address of the sender (required).</summary>
    /// <remarks>
    ///     This string must be defined in the format specified in RFC 822.
    ///    Angle brackets are only required when specifying both a display name and an email address.
    /// </remarks>
    [DefaultValue("")]
    [Description("The email address of the sender (required).")]
    [Browsable(true)]
    #pragma warning disable 1591
    [Category("SHTMLMailer")]
    #pragma warning restore 1591
    public string From {
      get { return obj.ae(); }
      set { try { obj.s(value); }
      catch (ipm80o e) { throw new IPWorksSMIMEShtmlmailerException(e); } }
    }
    /// <summary>The path to a local HTML file.</summary>
    /// <remarks>
    ///     This property is used to specifye the file that contains the HTML portion of the message. The path can be either an absolute file path (starting with file:///) or a URL (starting with http:// or https://).
    ///     
    ///     Example: The path to the myMessage.html file could be specified as: file:///C:/myMessage.html.
    ///     
    ///     If an HTML file is specified than the MessageHTML property will be ignored, otherwise used. If neither property is set than the component will fire an error.
    /// </remarks>
    [DefaultValue("")]
    [Description("The path to a local HTML file.")]
    [Browsable(true)]
    #pragma warning disable 1591
    [Category("SHTMLMailer")]
    #pragma warning restore 1591
    public string HTMLFile {
      get { return obj.t(); }
      set { try { obj.f(value); }
      catch (ipm80o e) { throw new IPWorksSMIMEShtmlmailerException(e); } }
    }
    /// <summary>The current status of the component.</summary>
    [DefaultValue(true)]
    [Description("The current status of the component.")]
    [Browsable(true)]
    #pragma warning disable 1591
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Category("SHTMLMailer")]
    [ReadOnlyAttribute(true)]
    #pragma warning restore 1591
    public bool Idle {
      get { return obj.n(); }
    }
    /// <summary>Importance of the mail message (optional).</summary>
    /// <remarks>
    ///     This optional value may be set to indicate to the recipient(s) the degree of importance of this message.
    ///     This property may be set to three values: miUnspecified, ehLow, ehNormal, or ehHigh.		
    /// </remarks>
    [DefaultValue(ShtmlmailerImportances.miUnspecified)]
    [Description("Importance of the mail message (optional).")]
    [Browsable(true)]
    #pragma warning disable 1591
    [Category("SHTMLMailer")]
    #pragma warning restore 1591
    public ShtmlmailerImportances Importance {
      // Numeric order is not importance order: miHigh is 1 and miLow is 3. Compare by name, not by
      // size.
      get { return (ShtmlmailerImportances)obj.aj(); }
      set { try { obj.o((int)value); }
      catch (ipm80o e) { throw new IPWorksSMIMEShtmlmailerException(e); } }
    }
    /// <summary>Specifies whether to include the signer's certificate chain with the signed message.</summary>
    [DefaultValue(false)]
    [Description("Specifies whether to include the signer's certificate chain with the signed message.")]
    [Browsable(true)]
    #pragma warning disable 1591
    [Category("SHTMLMailer")]
    #pragma warning restore 1591
    public bool IncludeChain {
      get { return obj.e(); }
      set { try { obj.a(value); }
      catch (ipm80o e) { throw new IPWorksSMIMEShtmlmailerException(e); } }
    }
    /// <summary>The last reply from the server.</summary>
    /// <remarks>
    ///     Upon making a connection with an MailServer, the server might respond with several lines of text indicating its current status.  The last line that the mail server sends is stored in this property for your use.
    /// </remarks>
    [DefaultValue("")]
    [Description("The last reply from the server.")]
    [Browsable(true)]
    #pragma warning disable 1591
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Category("SHTMLMailer")]
    [ReadOnlyAttribute(true)]
    #pragma warning restore 1591
    public string LastReply {
      // Read-only here; the value comes only from obj.
      get { return obj.b8(); }
    }
    /// <summary>The name of the local host or user-assigned IP interface through which connections are initiated or accepted.</summary>
    /// <remarks>
    ///     This is the network interface to be used for all socket connections.
    ///    You can specify the name of the network interface to use. This may be:
    ///    
    ///      - a host name (e.g., "localhost")
    ///      - a domain name (e.g., "www.domain.com")
    ///      - an IPv4 dotted address (e.g., "127.0.0.1" or "192.168.2.20")
    ///      - an IPv6 colon-hexadecimal address (e.g., "2001:db8:1234::10:1")
    /// </remarks>
    [DefaultValue("")]
    [Description("The name of the local host or user-assigned IP interface through which connections are initiated or accepted.")]
    [Browsable(true)]
    #pragma warning disable 1591
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Category("SHTMLMailer")]
    #pragma warning restore 1591
    public string LocalHost {
      get { return obj.c0(); }
      set { try { obj.an(value); }
      catch (ipm80o e) { throw new IPWorksSMIMEShtmlmailerException(e); } }
    }
    /// <summary>The server port for SMTP (default 25).</summary>
    [DefaultValue(25)]
    [Description("The server port for SMTP (default 25).")]
    [Browsable(false)]
    #pragma warning disable 1591
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Category("SHTMLMailer")]
    #pragma warning restore 1591
    public int MailPort {
      // The constructor does not set n(). The 25 in DefaultValue holds only if obj starts at 25.
      get { return obj.ac(); }
      set { try { obj.n(value); }
      catch (ipm80o e) { throw new IPWorksSMIMEShtmlmailerException(e); } }
    }
    /// <summary>The name or address of a mail server (mail relay).</summary>
    /// <remarks>
    ///     This optional string is the name or address of the mail relay (mail server).  For example:
    /// <code>
    ///    127.0.0.1
    /// </code>
    ///    or
    /// <code>
    ///    192.168.2.20
    /// </code>
    /// </remarks>
    [DefaultValue("")]
    [Description("The name or address of a mail server (mail relay).")]
    [Browsable(true)]
    #pragma warning disable 1591
    [Category("SHTMLMailer")]
    #pragma warning restore 1591
    public string MailServer {
      get { return obj.af(); }
      set { try { obj.q(value); }
      catch (ipm80o e) { throw new IPWorksSMIMEShtmlmailerException(e); } }
    }
    /// <summary>Date of the mail message (optional).</summary>
    /// <remarks>
    ///     An optional string indicating the date this message was sent.  This property should contain a datestamp in the format specified in RFC 822.  If this property is left blank, the time will be generated when the message is sent. To specify this property by hand the format should look like: Tue, 02 Mar 1999 10:10:00 -0500.
    /// </remarks>
    [DefaultValue("*")]
    [Description("Date of the mail message (optional).")]
    [Browsable(false)]
    #pragma warning disable 1591
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Category("SHTMLMailer")]
    #pragma warning restore 1591
    public string MessageDate {
      // DefaultValue is "*" and the constructor does not seed r(), so what a read returns before
      // any set depends on obj.
      get { return obj.bb(); }
      set { try { obj.r(value); }
      catch (ipm80o e) { throw new IPWorksSMIMEShtmlmailerException(e); } }
    }
    /// <summary>The HTML version of the message.</summary>
    /// <remarks>
    ///     This string is the HTML version of the message. If this property is set to a non-empty string the component will send an HTML version of the message.
    /// </remarks>
    [DefaultValue("")]
    [Description("The HTML version of the message.")]
    [Browsable(true)]
    #pragma warning disable 1591
    [Category("SHTMLMailer")]
    #pragma warning restore 1591
    public string MessageHTML {
      get { return obj.m(); }
      set { try { obj.g(value); }
      catch (ipm80o e) { throw new IPWorksSMIMEShtmlmailerException(e); } }
    }
    /// <summary>The Message Identifier for the message.</summary>
    /// <remarks>
    ///     A message-id string to uniquely identify this message.  Setting this property is not recommended. Leaving this message to be autogenerated will guarantee that each message is unique across the internet.
    /// </remarks>
    [DefaultValue("*")]
    [Description("The Message Identifier for the message.")]
    [Browsable(false)]
    #pragma warning disable 1591
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Category("SHTMLMailer")]
    #pragma warning restore 1591
    public string MessageId {
      // As with MessageDate, "*" is the declared default, and the constructor never calls ag().
      get { return obj.at(); }
      set { try { obj.ag(value); }
      catch (ipm80o e) { throw new IPWorksSMIMEShtmlmailerException(e); } }
    }
    /// <summary>The plain text version of the message.</summary>
    /// <remarks>
    ///     This string is the plain text version of the message. If this message is set to a non-empty string the component will send a plain text version of the message.
    /// </remarks>
    [DefaultValue("")]
    [Description("The plain text version of the message.")]
    [Browsable(true)]
    #pragma warning disable 1591
    [Category("SHTMLMailer")]
    #pragma warning restore 1591
    public string MessageText {
      get { return obj.i(); }
      set { try { obj.d(value); }
      catch (ipm80o e) { throw new IPWorksSMIMEShtmlmailerException(e); } }
    }
    /// <summary>An RFC 822 compliant string consisting of extra headers.</summary>
    /// <remarks>
    ///     This string consists of other standard and user-defined headers that will appended to
    ///    the messsage.  The format of this string should comply with RFC 822.  For example:
    /// <code>
    ///    "X-MyCustomHeader: Some Stuff" + \r\n + "X-Whatever : Other Stuff"
    /// </code>
    ///    All the headers (header and value) show be separated by commas '\r\n'.
    /// </remarks>
    [DefaultValue("")]
    [Description("An RFC 822 compliant string consisting of extra headers.")]
    [Browsable(false)]
    #pragma warning disable 1591
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Category("SHTMLMailer")]
    #pragma warning restore 1591
    public string OtherHeaders {
      get { return obj.ce(); }
      set { try { obj.ac(value); }
      catch (ipm80o e) { throw new IPWorksSMIMEShtmlmailerException(e); } }
    }
    /// <summary>Controls the behavior of the MessageHTML property.</summary>
    /// <remarks>
    ///     This property controls the behavior of the MessageHTML property. If true, the MessageHTML property will be parsed and scanned for embedded images, if false MessageHTML is used as is.
    /// </remarks>
    [DefaultValue(true)]
    [Description("Controls the behavior of the MessageHTML property.")]
    [Browsable(true)]
    #pragma warning disable 1591
    [Category("SHTMLMailer")]
    #pragma warning restore 1591
    public bool ParseHTML {
      get { return obj.y(); }
      // b(bool) here and b(string) for EncryptingAlgorithm are different members picked by
      // argument type.
      set { try { obj.b(value); }
      catch (ipm80o e) { throw new IPWorksSMIMEShtmlmailerException(e); } }
    }
    /// <summary>A password for logon to the MailServer.</summary>
    /// <remarks>
    ///     The password to be used to log in to the mail server.
    /// </remarks>
    [DefaultValue("")]
    [Description("A password for logon to the MailServer.")]
    [Browsable(false)]
    #pragma warning disable 1591
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Category("SHTMLMailer")]
    #pragma warning restore 1591
    public string Password {
      get { return obj.am(); }
      set { try { obj.x(value); }
      catch (ipm80o e) { throw new IPWorksSMIMEShtmlmailerException(e); } }
    }
    /// <summary>Priority of the mail message (optional).</summary>
    /// <remarks>
    ///     This optional value may be set to indicate to the recipient(s) the priority of this message.
    ///   This property may be set to three values: epNonUrgent, epNormal, or epUrgent.
    /// </remarks>
    [DefaultValue(ShtmlmailerPriorities.epUnspecified)]
    [Description("Priority of the mail message (optional).")]
    [Browsable(true)]
    #pragma warning disable 1591
    [Category("SHTMLMailer")]
    #pragma warning restore 1591
    public ShtmlmailerPriorities Priority {
      // As with the other enum properties, the int is cast without a range check, and the setter
      // passes the raw number.
      get { return (ShtmlmailerPriorities)obj.ai(); }
      set { try { obj.i((int)value); }
      catch (ipm80o e) { throw new IPWorksSMIMEShtmlmailerException(e); } }
    }
    /// <summary>Email address to send a read receipt to.</summary>
    /// <remarks>
    ///     When the message arrives at its destination, the service will send back a read receipt message to the email address listed in this property.  The email address must be defined in the format specified in RFC 822.
    /// </remarks>
    [DefaultValue("")]
    [Description("Email address to send a read receipt to.")]
    [Browsable(true)]
    #pragma warning disable 1591
    [Category("SHTMLMailer")]
    #pragma warning restore 1591
    public string ReadReceiptTo {
      get { return obj.ap(); }
      set { try { obj.af(value); }
      catch (ipm80o e) { throw new IPWorksSMIMEShtmlmailerException(e); } }
    }
    /// <summary>A mail address to which to reply (optional).</summary>
    /// <remarks>
    ///     This optional string is the mail address to which any replies to sent messages should go. This string must be specified in the same format as any other mail address.
    ///     Angle brackets are only required when specifying both a display name and an email address.
    /// </remarks>
    [DefaultValue("")]
    [Description("A mail address to which to reply (optional).")]
    [Browsable(true)]
    #pragma warning disable 1591
    [Category("SHTMLMailer")]
    #pragma warning restore 1591
    public string ReplyTo {
      get { return obj.a9(); }
      set { try { obj.u(value); }
      catch (ipm80o e) { throw new IPWorksSMIMEShtmlmailerException(e); } }
    }
    /// <summary>A comma separated list of addresses for destinations (required).</summary>
    /// <remarks>
    ///     This is a comma-delimited string of email addresses to send to.  Email addresses are defined in the format specified in RFC 822. Each email address is separated by either a space or a comma.  To send to multiple people it must be either comma- or whitespace-delimited.  Angle brackets are not required.
    /// </remarks>
    [DefaultValue("")]
    [Description("A comma separated list of addresses for destinations (required).")]
    [Browsable(true)]
    #pragma warning disable 1591
    [Category("SHTMLMailer")]
    #pragma warning restore 1591
    public string SendTo {
      get { return obj.ah(); }
      set { try { obj.t(value); }
      catch (ipm80o e) { throw new IPWorksSMIMEShtmlmailerException(e); } }
    }
    /// <summary>Sensitivity of the mail message (optional).</summary>
    /// <remarks>
    ///     This optional value may be set to indicate to the recipient(s) the degree of sensitivity of this message.
    ///   This property may be set to four values:  esUnspecified, esPersonal, esPrivate, and esCompanyConfidential.
    /// </remarks>
    [DefaultValue(ShtmlmailerSensitivities.esUnspecified)]
    [Description("Sensitivity of the mail message (optional).")]
    [Browsable(true)]
    #pragma warning disable 1591
    [Category("SHTMLMailer")]
    #pragma warning restore 1591
    public ShtmlmailerSensitivities Sensitivity {
      get { return (ShtmlmailerSensitivities)obj.an(); }
      set { try { obj.j((int)value); }
      catch (ipm80o e) { throw new IPWorksSMIMEShtmlmailerException(e); } }
    }
    /// <summary>Textual description of the signature hash algorithm.</summary>
    /// <remarks>
    ///     In some cases, many signature hash algorithms may be supported on a system.
    ///     This property serves to determine exactly which one will be used to generate signatures.
    /// </remarks>
    [DefaultValue("SHA1")]
    [Description("Textual description of the signature hash algorithm.")]
    [Browsable(true)]
    #pragma warning disable 1591
    [Category("SHTMLMailer")]
    #pragma warning restore 1591
    public string SigningAlgorithm {
      get { return obj.d(); }
      set { try { obj.a(value); }
      catch (ipm80o e) { throw new IPWorksSMIMEShtmlmailerException(e); } }
    }
    /// <summary>The subject of the mail message (optional).</summary>
    /// <remarks>
    ///     An optional string indicating the topic of this message.
    /// </remarks>
    [DefaultValue("")]
    [Description("The subject of the mail message (optional).")]
    [Browsable(true)]
    #pragma warning disable 1591
    [Category("SHTMLMailer")]
    #pragma warning restore 1591
    public string Subject {
      // @as is needed because "as" is a C# keyword.
      get { return obj.@as(); }
      set { try { obj.ah(value); }
      catch (ipm80o e) { throw new IPWorksSMIMEShtmlmailerException(e); } }
    }
    /// <summary>A timeout for the component.</summary>
    /// <remarks>
    ///     A timeout for the component may be set using this property. If the timeout expires before the component has finished processing the method fails.
    ///   If the timeout period expires, the method returns to your program with a timeout error.
    /// </remarks>
    [DefaultValue(60)]
    [Description("A timeout for the component.")]
    [Browsable(true)]
    #pragma warning disable 1591
    [Category("SHTMLMailer")]
    #pragma warning restore 1591
    public int Timeout {
      get { return obj.di(); }
      // bd(int) sets the timeout, while bd() with no arguments reads BCc.
      set { try { obj.bd(value); }
      catch (ipm80o e) { throw new IPWorksSMIMEShtmlmailerException(e); } }
    }
    /// <summary> This property is not available. </summary>
    [DefaultValue("")]
    [Description("A user identifier to login as in the MailServer.")]
    [Browsable(false)]
    #pragma warning disable 1591
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Category("SHTMLMailer")]
    #pragma warning restore 1591
    public string User {
      get { return obj.au(); }
      set { try { obj.p(value); }
      catch (ipm80o e) { throw new IPWorksSMIMEShtmlmailerException(e); } }
    }
    #endregion
    #region Methods.Methods
    public void AddAttachment(string fileName) {
      // Every public method starts with this gate. If the constructor did not set rtk_pass,
      // ipm80bn.a runs once with the current rtk, which may be null. Then the flag is set, so
      // later calls skip it.
      if (!rtk_pass) { ipm80bn.a(42, typeof(Shtmlmailer), rtk); rtk_pass = true; }
      try { obj.j(fileName); }
      catch (ipm80o e) { throw new IPWorksSMIMEShtmlmailerException(e); }
    }
    public void AddRecipientCert(byte[] certEncoded) {
      if (!rtk_pass) { ipm80bn.a(42, typeof(Shtmlmailer), rtk); rtk_pass = true; }
      // a(byte[]) is a different overload from the a(...) calls used for IncludeChain,
      // SigningAlgorithm and Certificate.
      try { obj.a(certEncoded); }
      catch (ipm80o e) { throw new IPWorksSMIMEShtmlmailerException(e); }
    }
    public string Config(string configurationString) {
      if (!rtk_pass) { ipm80bn.a(42, typeof(Shtmlmailer), rtk); rtk_pass = true; }
      // Only ipm80o is translated. Other exception types from obj pass through unchanged.
      try { return obj.ar(configurationString); }
      catch (ipm80o e) { throw new IPWorksSMIMEShtmlmailerException(e); }
    }
    public void Connect() {
      if (!rtk_pass) { ipm80bn.a(42, typeof(Shtmlmailer), rtk); rtk_pass = true; }
      try { obj.bf(); }
      catch (ipm80o e) { throw new IPWorksSMIMEShtmlmailerException(e); }
    }
    public void Disconnect() {
      if (!rtk_pass) { ipm80bn.a(42, typeof(Shtmlmailer), rtk); rtk_pass = true; }
      try { obj.p(); }
      catch (ipm80o e) { throw new IPWorksSMIMEShtmlmailerException(e); }
    }
    public void DoEvents() {
      if (!rtk_pass) { ipm80bn.a(42, typeof(Shtmlmailer), rtk); rtk_pass = true; }
      try { obj.dh(); }
      catch (ipm80o e) { throw new IPWorksSMIMEShtmlmailerException(e); }
    }
    public void Encrypt() {
      if (!rtk_pass) { ipm80bn.a(42, typeof(Shtmlmailer), rtk); rtk_pass = true; }
      try { obj.g(); }
      catch (ipm80o e) { throw new IPWorksSMIMEShtmlmailerException(e); }
    }
    public void Interrupt() {
      if (!rtk_pass) { ipm80bn.a(42, typeof(Shtmlmailer), rtk); rtk_pass = true; }
      try { obj.k(); }
      catch (ipm80o e) { throw new IPWorksSMIMEShtmlmailerException(e); }
    }
    public void ProcessQueue(string queueDir) {
      if (!rtk_pass) { ipm80bn.a(42, typeof(Shtmlmailer), rtk); rtk_pass = true; }
      try { obj.ab(queueDir); }
      catch (ipm80o e) { throw new IPWorksSMIMEShtmlmailerException(e); }
    }
    public string Queue(string queueDir) {
      if (!rtk_pass) { ipm80bn.a(42, typeof(Shtmlmailer), rtk); rtk_pass = true; }
      try { return obj.k(queueDir); }
      catch (ipm80o e) { throw new IPWorksSMIMEShtmlmailerException(e); }
    }
    public void ResetHeaders() {
      if (!rtk_pass) { ipm80bn.a(42, typeof(Shtmlmailer), rtk); rtk_pass = true; }
      try { obj.aw(); }
      catch (ipm80o e) { throw new IPWorksSMIMEShtmlmailerException(e); }
    }
    public void Send() {
      if (!rtk_pass) { ipm80bn.a(42, typeof(Shtmlmailer), rtk); rtk_pass = true; }
      try { obj.cd(); }
      catch (ipm80o e) { throw new IPWorksSMIMEShtmlmailerException(e); }
    }
    public void SetMessageHTMLStream(Stream messageStream) {
      if (!rtk_pass) { ipm80bn.a(42, typeof(Shtmlmailer), rtk); rtk_pass = true; }
      // The stream is wrapped by ipm80g.a before it reaches obj through the ipm80ht cast.
      try { ((ipm80ht)obj).a(ipm80g.a(messageStream)); }
      catch (ipm80o e) { throw new IPWorksSMIMEShtmlmailerException(e); }
    }
    public void Sign() {
      if (!rtk_pass) { ipm80bn.a(42, typeof(Shtmlmailer), rtk); rtk_pass = true; }
      // b() with no arguments is Sign. b(string) and b(bool) are property setters.
      try { obj.b(); }
      catch (ipm80o e) { throw new IPWorksSMIMEShtmlmailerException(e); }
    }
    public void SignAndEncrypt() {
      if (!rtk_pass) { ipm80bn.a(42, typeof(Shtmlmailer), rtk); rtk_pass = true; }
      try { obj.c(); }
      catch (ipm80o e) { throw new IPWorksSMIMEShtmlmailerException(e); }
    }
    #endregion

  }
  #region Event Args Classes
  /// <summary>Data for the OnConnectionStatus event.</summary>
  public partial class ShtmlmailerConnectionStatusEventArgs : EventArgs {
    /// <summary>Additional information about the connection event.</summary>
    public string _ConnectionEvent;
    /// <summary>A numeric code identifying the status change.</summary>
    public int _StatusCode;
    /// <summary>The description of the status.</summary>
    public string _Description;
    #region Constructors
    /// <summary>
    /// The parameterless constructor leaves strings null and numbers 0.
    /// </summary>
    public ShtmlmailerConnectionStatusEventArgs() {
    }
    /// <summary>
    /// Fields are public and writable. Every subscriber of a multicast event gets this same
    /// instance, so a change made by one handler is seen by the handlers after it.
    /// </summary>
    public ShtmlmailerConnectionStatusEventArgs(string connectionEvent, int statusCode, string description) {
      _ConnectionEvent = connectionEvent;
      _StatusCode = statusCode;
      _Description = description;
    }
    #endregion
  }
  /// <summary>Data for the OnEndTransfer event.</summary>
  public partial class ShtmlmailerEndTransferEventArgs : EventArgs {
    /// <summary>0 for upload, 1 for download.</summary>
    public int _Direction;
    #region Constructors
    public ShtmlmailerEndTransferEventArgs() {
    }
    public ShtmlmailerEndTransferEventArgs(int direction) {
      _Direction = direction;
    }
    #endregion
  }
  /// <summary>Data for the OnError event.</summary>
  public partial class ShtmlmailerErrorEventArgs : EventArgs {
    /// <summary>An error code indicating the reason for the error.</summary>
    public int _ErrorCode;
    /// <summary>A description corresponding to the ErrorCode.</summary>
    public string _Description;
    #region Constructors
    public ShtmlmailerErrorEventArgs() {
    }
    public ShtmlmailerErrorEventArgs(int errorCode, string description) {
      _ErrorCode = errorCode;
      _Description = description;
    }
    #endregion
  }
  /// <summary>Data for the OnPITrail event.</summary>
  public partial class ShtmlmailerPITrailEventArgs : EventArgs {
    /// <summary>0 for outgoing message, 1 for incoming reply.</summary>
    public int _Direction;
    /// <summary>The message.</summary>
    public string _Message;
    #region Constructors
    public ShtmlmailerPITrailEventArgs() {
    }
    public ShtmlmailerPITrailEventArgs(int direction, string message) {
      _Direction = direction;
      _Message = message;
    }
    #endregion
  }
  /// <summary>Data for the OnStartTransfer event.</summary>
  public partial class ShtmlmailerStartTransferEventArgs : EventArgs {
    /// <summary>0=send, 1=receive.</summary>
    public int _Direction;
    #region Constructors
    public ShtmlmailerStartTransferEventArgs() {
    }
    public ShtmlmailerStartTransferEventArgs(int direction) {
      _Direction = direction;
    }
    #endregion
  }
  /// <summary>Data for the OnTransfer event.</summary>
  public partial class ShtmlmailerTransferEventArgs : EventArgs {
    /// <summary>Indicates whether this notification is for an upload or a download operation (0=upload, 1=download).</summary>
    public int _Direction;
    /// <summary>The total number of bytes transferred so far.</summary>
    public long _BytesTransferred;
    /// <summary>The percent of the file transferred so far.</summary>
    public int _PercentDone;
    #region Constructors
    public ShtmlmailerTransferEventArgs() {
    }
    public ShtmlmailerTransferEventArgs(int direction, long bytesTransferred, int percentDone) {
      _Direction = direction;
      _BytesTransferred = bytesTransferred;
      _PercentDone = percentDone;
    }
    #endregion
  }
  #endregion
}
