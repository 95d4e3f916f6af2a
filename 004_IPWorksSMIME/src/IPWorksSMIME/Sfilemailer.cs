using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security;
using System.Collections;
using System.Runtime.Serialization.Formatters.Binary;
using nsoftware.core;
using nsoftware.core.j2cs;
using nsoftware.IPWorksSMIME;
using System.Windows.Forms;

namespace nsoftware.IPWorksSMIME
{
	/// <summary>
	///   The Sfilemailer component is used for sending and encrypting messages.
	/// </summary>
	/// <remarks>
	///   <para>This component sends and encrypts messages as per Cryptographic Message Syntax (CMS).
	/// It implements the <b>S/MIME</b> standard.</para>
	///   <para>The component can:
	/// <table>
	/// <tr>
	/// <td valign=""top"">
	/// <list type=""Bullet"">
	/// <item>Encrypt messages</item>
	/// <item>Sign messages</item>
	/// <item>Add attachments to a mail message</item>
	/// <item>Specify Cc, Bcc, Reply-To, or other addresses</item>
	/// </list>
	/// </td>
	/// </tr>
	/// </table></para>
	///   <para>For secure transmission, the component accepts accepts certificates from the user-specified certificate store or 
	/// external certificate store.</para>
	/// </remarks>
	[DefaultEvent("OnTransfer")]
	[LicenseProvider(typeof(nsoftware.IPWorksSMIME.SfilemailerExtraValues))]
	public class Sfilemailer : System.ComponentModel.Component, nsoftware.core.ipm80dc
	{
    static object GetHttpContextBase()
    {
      return null;
    }

    static object GetHttpContext()
    {
      try
      {
        return GetHttpContextBase();
      }
      catch
      {
        return null;
      }
    }


		internal ipm80c5 obj;
		private static readonly object licenseManagerLock = new object();

		private string rtk;

    public Sfilemailer() : this(null, null) {}

    public Sfilemailer(string rtk) : this(null, rtk) {}

    public Sfilemailer(System.ComponentModel.IContainer container) : this(container, null) {}

    private bool rtk_pass = false;

    public Sfilemailer(System.ComponentModel.IContainer container, string rtk)
    {
      if (container != null)
      {
        container.Add(this);
      }

      try
      {
        obj = new ipm80c5(this, this);
        obj.b8(0);
        obj.m("");
        obj.aa("");
        obj.ae("");
        obj.b("3DES");
        obj.s("");
        obj.o(0);
        obj.a(false);
        obj.q("");
        obj.d("");
        obj.i(0);
        obj.af("");
        obj.u("");
        obj.t("");
        obj.j(0);
        obj.a("SHA1");
        obj.ah("");
        obj.bd(60);

      }
      catch (ipm80o e)
      {
        //ok;
      }

      if (ipm80h4.a())
        rtk_pass = true;
      else if (rtk != null)
      {
        this.rtk = rtk;
        ipm80bn.a(41, typeof(nsoftware.IPWorksSMIME.Sfilemailer), rtk);
        rtk_pass = true;
      }
      else if ((GetHttpContext() != null) && (LicenseManager.CurrentContext.UsageMode == LicenseUsageMode.Runtime))
      {
        lock (typeof(LicenseManager))
        {
          LicenseContext context = LicenseManager.CurrentContext;
          try
          {
            LicenseManager.CurrentContext = new ipm80go();
            LicenseManager.LockContext(licenseManagerLock);
            LicenseManager.Validate(typeof(Sfilemailer), this);
          }
          catch (Exception e)
          {
          }
          finally
          {
            LicenseManager.UnlockContext(licenseManagerLock);
            LicenseManager.CurrentContext = context;
          }
        }
      }
      else
      {
        lob = LicenseManager.Validate(typeof(Sfilemailer), this);
      }
    }

    protected override void Dispose(bool disposing)
    {
      try
      {
        MyDispose();
      }
      finally
      {
        base.Dispose(disposing);
      }
    }

    private void MyDispose()
    {
      if (lob != null)
      {
        lob.Dispose();
        lob = null;
      }
      obj.Dispose();
    }

    /// <summary>
    /// Runtime license key (derived automatically from the development license).
    /// </summary>
    [Browsable(false), Category("SFileMailer"), 
     DefaultValue(""), Description("Runtime license key (derived automatically from the development license)."),
     DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public string RuntimeLicense
    {
      get
      {
        if (rtk != null && rtk.Length > 0)
          return rtk;

        try
        {
          int o = 0;
          rtk = ipm80bn.a(41, typeof(nsoftware.IPWorksSMIME.Sfilemailer), ref o);
        }
        catch (Exception e)
        {
          //ok;
        }

        return rtk == null ? "" : rtk;

      }
      set
      {
        if (value != null && value.Length > 0)
          rtk = value;

        if (value == "-")
          rtk = null;

      }
    }

    private System.ComponentModel.License lob;

    /// <summary>
    /// Information about the component. Click to visit the product web page.
    /// </summary>
    [Editor(typeof(nsoftware.IPWorksSMIME.AboutSfilemailerTypeEditor), typeof(System.Drawing.Design.UITypeEditor)), ParenthesizePropertyName(true), DefaultValue("IP*Works! S/MIME V8 - www.nsoftware.com"), Description("Information about the component. Click to visit the product web page.")]
    public string About
    {
      get { return "IP*Works! S/MIME V8 [Build 4121]"; }
      set {}
    }

    /// <summary>
    ///   Fired to indicate changes in connection state.
    /// </summary>
    /// <remarks>
    ///   This event fires to indicate changes in the connection state of the component.
    /// </remarks>
    [Description("Fired to indicate changes in connection state.")]
    public event OnConnectionStatusHandler OnConnectionStatus;

    /// <summary>
    ///   Fired when the message text completes transferring.
    /// </summary>
    /// <remarks>
    ///   This event fires after the component has finished sending the message text.
    /// </remarks>
    [Description("Fired when the message text completes transferring.")]
    public event OnEndTransferHandler OnEndTransfer;

    /// <summary>
    ///   Information about errors during data delivery.
    /// </summary>
    /// <remarks>
    ///   The component fires this event when it experiences errors during message text transfer.
    /// </remarks>
    [Description("Information about errors during data delivery.")]
    public event OnErrorHandler OnError;

    /// <summary>
    ///   Traces the commands sent to the mail server, and the respective replies.
    /// </summary>
    /// <remarks>
    ///   This event traces the commands sent to the mail server, and the respective replies.
    /// </remarks>
    [Description("Traces the commands sent to the mail server, and the respective replies.")]
    public event OnPITrailHandler OnPITrail;

    /// <summary>
    ///   Fired when the message text starts transferring.
    /// </summary>
    /// <remarks>
    ///   This event fires before the component sends the message text.
    /// </remarks>
    [Description("Fired when the message text starts transferring.")]
    public event OnStartTransferHandler OnStartTransfer;

    /// <summary>
    ///   Fired while the message text gets transferred to MailServer.
    /// </summary>
    /// <remarks>
    ///   This event fires while the message text gets transferred to the server. The PercentDone
    /// and BytesTransferred parameters show how much of the file has been transferred already.
    /// </remarks>
    [Description("Fired while the message text gets transferred to MailServer.")]
    public event OnTransferHandler OnTransfer;

    /// <summary>
    /// If set to a valid Control, all event calls are synchronized through it.
    /// </summary>
    [Browsable(true), DefaultValue(null), Description("If set to a valid Control, all event calls are synchronized through it.")]
    public Control InvokeThrough { get { return invoker; } set { invoker = value; } }
    private System.Windows.Forms.Control invoker = null;

    /// <summary>
    /// Gets or sets an object that can be used to synchronize access to this component.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description("Gets or sets an object that can be used to synchronize access to this component.")]
    public object SyncRoot
    {
      get { return obj.dw(); }
      set { ((ipm80h4)obj).f(value); }
    }

    void ipm80di.a(string connectionEvent, int statusCode, string description)
    {
      if (this.OnConnectionStatus == null)
        return;

      SfilemailerConnectionStatusEventArgs e = new SfilemailerConnectionStatusEventArgs();
			e._ConnectionEvent = connectionEvent;
			e._StatusCode = statusCode;
			e._Description = description;
			try
      {
        if ((invoker != null) && invoker.InvokeRequired)
        {
          lock(this)
          {
            IAsyncResult iar = invoker.BeginInvoke(this.OnConnectionStatus, new object[]{this, e});
            while(!iar.IsCompleted)
              ipm80gg.a(this, 10);
            invoker.EndInvoke(iar);
          }
        }
        else
          this.OnConnectionStatus(this, e);
      }
      catch (Exception e0)
      {
        ipm80o te = new ipm80o(e0, -1, "External application error: " + e0.Message);
        if (this.OnError != null)
        {
          SfilemailerErrorEventArgs e1 = new SfilemailerErrorEventArgs();
          e1._ErrorCode = te.a();
          e1._Description = te.b();
          this.OnError(this, e1);
        }
        ((ipm80h4)this.obj).d(te);
      }
			
		}
		void ipm80di.b(int direction)
		{
			if(OnEndTransfer == null) return;
			
			SfilemailerEndTransferEventArgs e = new SfilemailerEndTransferEventArgs();
			e._Direction = direction;
			try
      {
        if ((invoker != null) && invoker.InvokeRequired)
        {
          lock(this)
          {
            IAsyncResult iar = invoker.BeginInvoke(this.OnEndTransfer, new object[]{this, e});
            while(!iar.IsCompleted)
              ipm80gg.a(this, 10);
            invoker.EndInvoke(iar);
          }
        }
        else
          this.OnEndTransfer(this, e);
      }
      catch (Exception e0)
      {
        ipm80o te = new ipm80o(e0, -1, "External application error: " + e0.Message);
        if (this.OnError != null)
        {
          SfilemailerErrorEventArgs e1 = new SfilemailerErrorEventArgs();
          e1._ErrorCode = te.a();
          e1._Description = te.b();
          this.OnError(this, e1);
        }
        ((ipm80h4)this.obj).d(te);
      }
			
		}
		void ipm80di.a(int errorCode, string description)
		{
			if(OnError == null) return;
			
			SfilemailerErrorEventArgs e = new SfilemailerErrorEventArgs();
			e._ErrorCode = errorCode;
			e._Description = description;
			try
      {
        if ((invoker != null) && invoker.InvokeRequired)
        {
          lock(this)
          {
            IAsyncResult iar = invoker.BeginInvoke(this.OnError, new object[]{this, e});
            while(!iar.IsCompleted)
              ipm80gg.a(this, 10);
            invoker.EndInvoke(iar);
          }
        }
        else
          this.OnError(this, e);
      }
      catch (Exception e0)
      {
        ipm80o te = new ipm80o(e0, -1, "External application error: " + e0.Message);
        ((ipm80h4)this.obj).d(te);
      }
			
		}
		void ipm80di.b(int direction, string message)
		{
			if(OnPITrail == null) return;
			
			SfilemailerPITrailEventArgs e = new SfilemailerPITrailEventArgs();
			e._Direction = direction;
			e._Message = message;
			try
      {
        if ((invoker != null) && invoker.InvokeRequired)
        {
          lock(this)
          {
            IAsyncResult iar = invoker.BeginInvoke(this.OnPITrail, new object[]{this, e});
            while(!iar.IsCompleted)
              ipm80gg.a(this, 10);
            invoker.EndInvoke(iar);
          }
        }
        else
          this.OnPITrail(this, e);
      }
      catch (Exception e0)
      {
        ipm80o te = new ipm80o(e0, -1, "External application error: " + e0.Message);
        if (this.OnError != null)
        {
          SfilemailerErrorEventArgs e1 = new SfilemailerErrorEventArgs();
          e1._ErrorCode = te.a();
          e1._Description = te.b();
          this.OnError(this, e1);
        }
        ((ipm80h4)this.obj).d(te);
      }
			
		}
		void ipm80di.a(int direction)
		{
			if(OnStartTransfer == null) return;
			
			SfilemailerStartTransferEventArgs e = new SfilemailerStartTransferEventArgs();
			e._Direction = direction;
			try
      {
        if ((invoker != null) && invoker.InvokeRequired)
        {
          lock(this)
          {
            IAsyncResult iar = invoker.BeginInvoke(this.OnStartTransfer, new object[]{this, e});
            while(!iar.IsCompleted)
              ipm80gg.a(this, 10);
            invoker.EndInvoke(iar);
          }
        }
        else
          this.OnStartTransfer(this, e);
      }
      catch (Exception e0)
      {
        ipm80o te = new ipm80o(e0, -1, "External application error: " + e0.Message);
        if (this.OnError != null)
        {
          SfilemailerErrorEventArgs e1 = new SfilemailerErrorEventArgs();
          e1._ErrorCode = te.a();
          e1._Description = te.b();
          this.OnError(this, e1);
        }
        ((ipm80h4)this.obj).d(te);
      }
			
		}
		void ipm80di.a(int direction, long bytesTransferred, int percentDone)
		{
			if(OnTransfer == null) return;
			
			SfilemailerTransferEventArgs e = new SfilemailerTransferEventArgs();
			e._Direction = direction;
			e._BytesTransferred = bytesTransferred;
			e._PercentDone = percentDone;
			try
      {
        if ((invoker != null) && invoker.InvokeRequired)
        {
          lock(this)
          {
            IAsyncResult iar = invoker.BeginInvoke(this.OnTransfer, new object[]{this, e});
            while(!iar.IsCompleted)
              ipm80gg.a(this, 10);
            invoker.EndInvoke(iar);
          }
        }
        else
          this.OnTransfer(this, e);
      }
      catch (Exception e0)
      {
        ipm80o te = new ipm80o(e0, -1, "External application error: " + e0.Message);
        if (this.OnError != null)
        {
          SfilemailerErrorEventArgs e1 = new SfilemailerErrorEventArgs();
          e1._ErrorCode = te.a();
          e1._Description = te.b();
          this.OnError(this, e1);
        }
        ((ipm80h4)this.obj).d(te);
      }
			
		}
		/// <summary>
		///   The paths of files to attach to the message.
		/// </summary>
		/// <remarks>
		///   This property refers to the list of files to be attached to the message body.
		/// </remarks>
	  [
#if !MONO
    Category("SFileMailer"),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
    Description("The paths of files to attach to the message."),
#endif
    Browsable (false)]
		public FileAttachmentList Attachments
		{
			get { return new nsoftware.IPWorksSMIME.FileAttachmentList(((obj.l())), false); }
		}
		/// <summary>
		///   The current selected certificate.
		/// </summary>
		/// <remarks>
		///   This is the certificate that is selected in the certificate store.
		/// </remarks>
	  [
#if !MONO
    Category("SFileMailer"),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
    Editor(typeof(CertificateUITypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
#endif
    Description("The current selected certificate."),
    Browsable (true)]
		public Certificate Certificate
		{
			get 
			{
				ipm80d2 ret_val = ((obj.e()));
				return ret_val == null ? null : new Certificate(ret_val);
			}
			set
			{
				try
				{
					obj.a(value != null ? value.Unwrap() : null);
				}
				catch(ipm80o __ex)
				{
					throw new IPWorksSMIMESfilemailerException(__ex);
				}
			}
		}



    [EditorBrowsable(EditorBrowsableState.Never)]
		private bool ShouldSerializeCertificate()
		{
			return !(Certificate == null);
		}

		/// <summary>
		///   A set of properties related to firewall access.
		/// </summary>
		/// <remarks>
		///   The properties of the Firewall type allow the configuration of the component's
		/// firewall access.
		/// </remarks>
	  [
#if !MONO
    Category("SFileMailer"),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
#endif
    Description("A set of properties related to firewall access."),
    Browsable (true)]
		public Firewall Firewall
		{
			get 
			{
				ipm80a9 ret_val = obj.c7();
				return ret_val == null ? null : new Firewall(ret_val);
			}
			set
			{
				try
				{
					((ipm80fk)obj).a(value != null ? value.Unwrap() : null);
				}
				catch(ipm80o __ex)
				{
					throw new IPWorksSMIMESfilemailerException(__ex);
				}
			}
		}



    [EditorBrowsable(EditorBrowsableState.Never)]
		private bool ShouldSerializeFirewall()
		{
			return !(Firewall == null);
		}

		/// <summary>
		///   The collection of recipients of the message.
		/// </summary>
		/// <remarks>
		///   This is the collection of recipients to which the message will be sent.
		/// </remarks>
	  [
#if !MONO
    Category("SFileMailer"),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
    Description("The collection of recipients of the message."),
#endif
    Browsable (true)]
		public MessageRecipientList MessageRecipients
		{
			get { return new nsoftware.IPWorksSMIME.MessageRecipientList(((obj.z())), false); }
		}
		/// <summary>
		///   Used when connecting to the mail server.
		/// </summary>
		/// <remarks>
		///   In cases where it may not be appropriate to connect by supplying a User and Password, it may also be
		/// possible to connect using the Kerberos or NTLM protocols. Used within a Domain, NTLM or Kerberos use the
		/// credentials of the currently logged in user, or when used from a web page, can use the Active Directory
		/// login account to authenticate to the SMTP relay (if supported).
		/// </remarks>
	  [
#if !MONO
    Category("SFileMailer"),
#endif
    DefaultValue(SfilemailerAuthMechanisms.amUserPassword),
    Description("Used when connecting to the mail server."),
    Browsable (true)]
		public SfilemailerAuthMechanisms AuthMechanism
		{
			get 
			{
				int ret_val = ((obj.b5()));
				return (SfilemailerAuthMechanisms) ret_val;
			}
			set
			{
				try
				{
					obj.b8((int)value);
				}
				catch(ipm80o __ex)
				{
					throw new IPWorksSMIMESfilemailerException(__ex);
				}
			}
		}


		/// <summary>
		///   A comma separated list of addresses for blind carbon copies (optional).
		/// </summary>
		/// <remarks>
		///   This property contains the address or list of addresses to which the message
		/// will be blindly copied (BCC). Multiple addresses must be separated by commas.
		/// </remarks>
	  [
#if !MONO
    Category("SFileMailer"),
#endif
    DefaultValue(""),
    Description("A comma separated list of addresses for blind carbon copies (optional)."),
    Browsable (true)]
		public string BCc
		{
			get { return ((obj.bd() )); }
			set
			{
				try
				{
					obj.m(value);
				}
				catch(ipm80o __ex)
				{
					throw new IPWorksSMIMESfilemailerException(__ex);
				}
			}
		}

		/// <summary>
		///   A comma separated list of addresses for carbon copies (optional).
		/// </summary>
		/// <remarks>
		///   This property contains the address or list of addresses to which the message
		/// will be copied (CC). Multiple addresses must be separated by commas.
		/// </remarks>
	  [
#if !MONO
    Category("SFileMailer"),
#endif
    DefaultValue(""),
    Description("A comma separated list of addresses for carbon copies (optional)."),
    Browsable (true)]
		public string Cc
		{
			get { return ((obj.ak() )); }
			set
			{
				try
				{
					obj.aa(value);
				}
				catch(ipm80o __ex)
				{
					throw new IPWorksSMIMESfilemailerException(__ex);
				}
			}
		}

		/// <summary>
		///   Used to send additional commands directly to the server.
		/// </summary>
		/// <remarks>
		///   After a connection to the server has been established, this property can be used to send additional
		/// commands directly to the server. The responses from the server can be read by inspecting the contents of
		/// the LastReply property. Note that the value specified for this property is not stored, and will only
		/// reflect the last command sent.
		/// </remarks>
	  [
#if !MONO
    Category("SFileMailer"),
    DefaultValue(""),
    Description("Used to send additional commands directly to the server."),
#endif
    Browsable (false), DesignerSerializationVisibilityAttribute (DesignerSerializationVisibility.Hidden)]
		public string Command
		{
			get { return ""; }
			set
			{
				try
				{
					obj.o(value);
				}
				catch(ipm80o __ex)
				{
					throw new IPWorksSMIMESfilemailerException(__ex);
				}
			}
		}

		/// <summary>
		///   Shows whether the component is connected.
		/// </summary>
		/// <remarks>
		///   The component will be connected to the mail server when this property is true.
		/// </remarks>
	  [
#if !MONO
    Category("SFileMailer"),
    DefaultValue(false),
    Description("Shows whether the component is connected."),
#endif
    Browsable (false), DesignerSerializationVisibilityAttribute (DesignerSerializationVisibility.Hidden)]
		public bool Connected
		{
			get { return obj.cv(); }
			set
			{
				try
				{
					((ipm80fk)obj).k(value);
				}
				catch(ipm80o __ex)
				{
					throw new IPWorksSMIMESfilemailerException(__ex);
				}
			}
		}

		/// <summary>
		///   Email address to send to which to send a delivery notification.
		/// </summary>
		/// <remarks>
		///   Only possible on mail servers which support the DSN standard.
		/// </remarks>
	  [
#if !MONO
    Category("SFileMailer"),
#endif
    DefaultValue(""),
    Description("Email address to send to which to send a delivery notification."),
    Browsable (true)]
		public string DeliveryNotificationTo
		{
			get { return ((obj.ag() )); }
			set
			{
				try
				{
					obj.ae(value);
				}
				catch(ipm80o __ex)
				{
					throw new IPWorksSMIMESfilemailerException(__ex);
				}
			}
		}

		/// <summary>
		///   Textual description of the encrypting algorithm.
		/// </summary>
		/// <remarks>
		///   This property describes the encryption algorithm selected.
		/// </remarks>
	  [
#if !MONO
    Category("SFileMailer"),
    DefaultValue("3DES"),
#endif
    Description("Textual description of the encrypting algorithm."),
    Browsable (true)]
		public string EncryptingAlgorithm
		{
			get { return ((obj.g() )); }
			set
			{
				try
				{
					obj.b(value);
				}
				catch(ipm80o __ex)
				{
					throw new IPWorksSMIMESfilemailerException(__ex);
				}
			}
		}

		/// <summary>
		///   The email address of the sender (required).
		/// </summary>
		/// <remarks>
		///   This is the email address of the sender. This is how the sender will appear to
		/// the recipients of the message.
		/// </remarks>
	  [
#if !MONO
    Category("SFileMailer"),
#endif
    DefaultValue(""),
    Description("The email address of the sender (required)."),
    Browsable (true)]
		public string From
		{
			get { return ((obj.ae() )); }
			set
			{
				try
				{
					obj.s(value);
				}
				catch(ipm80o __ex)
				{
					throw new IPWorksSMIMESfilemailerException(__ex);
				}
			}
		}

		/// <summary>
		///   The current status of the component.
		/// </summary>
		/// <remarks>
		///   Contains the status of the component. If this property is TRUE, the component is ready to receive the
		/// next messace request. If this property is FALSE, the component is busy undertaking another task.
		/// </remarks>
	  [
#if !MONO
    Category("SFileMailer"),
    DefaultValue(true),
    Description("The current status of the component."),
#endif
    ReadOnly(true), DesignerSerializationVisibilityAttribute (DesignerSerializationVisibility.Hidden),
    Browsable (true)]
		public bool Idle
		{
			get { return obj.n(); }
		}
		/// <summary>
		///   Importance of the mail message (optional).
		/// </summary>
		/// <remarks>
		///   This property indicates the significance of the mail message.
		/// </remarks>
	  [
#if !MONO
    Category("SFileMailer"),
    DefaultValue(SfilemailerImportances.miUnspecified),
#endif
    Description("Importance of the mail message (optional)."),
    Browsable (true)]
		public SfilemailerImportances Importance
		{
			get 
			{
				int ret_val = ((obj.aj()));
				return (SfilemailerImportances) ret_val;
			}
			set
			{
				try
				{
					obj.o((int)value);
				}
				catch(ipm80o __ex)
				{
					throw new IPWorksSMIMESfilemailerException(__ex);
				}
			}
		}


		/// <summary>
		///   Specifies whether to include the signer's certificate chain with the signed message.
		/// </summary>
		/// <remarks>
		///   If set to true, the signer's certificate and any intermediate certificates will
		/// be included with the signed message. These certificates can then be retrieved by the recipient and used to
		/// validate the signature. This property is only applicable when signing a message.
		/// 
		/// IncludeChain defaults to false, in which case the signer's certificate and intermediate certificates are
		/// not sent. The recipient is expected to already have access to these certificates for signature validation.
		/// </remarks>
	  [
#if !MONO
    Category("SFileMailer"),
    DefaultValue(false),
    Description("Specifies whether to include the signer's certificate chain with the signed message."),
#endif
    Browsable (true)]
		public bool IncludeChain
		{
			get { return obj.a(); }
			set
			{
				try
				{
					obj.a(value);
				}
				catch(ipm80o __ex)
				{
					throw new IPWorksSMIMESfilemailerException(__ex);
				}
			}
		}

#if !MONO
    [DefaultValue("")]
#endif
    [DesignerSerializationVisibilityAttribute (DesignerSerializationVisibility.Hidden)]
		/// <summary>
		///   The last reply from the server.
		/// </summary>
		/// <remarks>
		///   The last reply from the server.
		/// </remarks>
	  [
#if !MONO
    Category("SFileMailer"),
#endif
    ReadOnly(true),
    Description("The last reply from the server."),
    Browsable (true)]
		public string LastReply
		{
			get { return ((obj.b8() )); }
		}

		/// <summary>
		///   The name of the local host or user-assigned IP interface through which connections are initiated or accepted.
		/// </summary>
		/// <remarks>
		///   This property is used to specify a local interface through which to bind the socket. This is useful when
		/// a local host has more than one network interface or IP address. If left blank, the operating system selects
		/// one automatically.
		/// 
		/// The blank address can also be specified as an IPV4 address of "0.0.0.0", or as an IPV6 address of "::".
		/// 
		/// To force the component to use IPV6 on operating systems and platforms that support it, the localhost can be set to an IPV6 address.
		/// In addition, RemoteHost can also be set to either an IPV4 or IPV6 address or a domain name.
		/// In the case of a domain name, the component will use the IPV4 or IPV6 address returned by the operating system.
		/// </remarks>
	  [
    DesignerSerializationVisibilityAttribute (DesignerSerializationVisibility.Hidden), Browsable(true), DefaultValue(""), Category("SFileMailer"), Description("The name of the local host or user-assigned IP interface through which connections are initiated or accepted.")]
		public string LocalHost
		{
			get { return ((obj.c0() )); }
			set
			{
				try
				{
					obj.an(value);
				}
				catch(ipm80o __ex)
				{
					throw new IPWorksSMIMESfilemailerException(__ex);
				}
			}
		}

		/// <summary>
		///   The server port for SMTP (default 25).
		/// </summary>
		/// <remarks>
		///   This property contains the server port number for SMTP.
		/// </remarks>
	  [
#if !MONO
    Category("SFileMailer"),
    DesignerSerializationVisibilityAttribute (DesignerSerializationVisibility.Hidden),
    DefaultValue(25),
#endif
    Description("The server port for SMTP (default 25)."),
    Browsable (false)]
		public int MailPort
		{
			get { return ((obj.ac() )); }
			set
			{
				try
				{
					obj.n(value);
				}
				catch(ipm80o __ex)
				{
					throw new IPWorksSMIMESfilemailerException(__ex);
				}
			}
		}

		/// <summary>
		///   The name or address of a mail server (mail relay).
		/// </summary>
		/// <remarks>
		///   This property contains the name or address of a mail server (mail relay).
		/// </remarks>
	  [
#if !MONO
    Category("SFileMailer"),
    DefaultValue(""),
#endif
    Description("The name or address of a mail server (mail relay)."),
    Browsable (true)]
		public string MailServer
		{
			get { return ((obj.af() )); }
			set
			{
				try
				{
					obj.q(value);
				}
				catch(ipm80o __ex)
				{
					throw new IPWorksSMIMESfilemailerException(__ex);
				}
			}
		}

		/// <summary>
		///   Date of the mail message (optional).
		/// </summary>
		/// <remarks>
		///   This property indicates the date on which the message was created.
		/// </remarks>
	  [
#if !MONO
    Category("SFileMailer"),
    DefaultValue("*"),
    DesignerSerializationVisibilityAttribute (DesignerSerializationVisibility.Hidden),
#endif
    Description("Date of the mail message (optional)."),
    Browsable (false)]
		public string MessageDate
		{
			get { return ((obj.bb() )); }
			set
			{
				try
				{
					obj.r(value);
				}
				catch(ipm80o __ex)
				{
					throw new IPWorksSMIMESfilemailerException(__ex);
				}
			}
		}

		/// <summary>
		///   The Message Identifier for the message.
		/// </summary>
		/// <remarks>
		///   The Message Identifier for the message.
		/// </remarks>
	  [
#if !MONO
    Category("SFileMailer"),
    DefaultValue("*"),
    DesignerSerializationVisibilityAttribute (DesignerSerializationVisibility.Hidden),
#endif
    Description("The Message Identifier for the message."),
    Browsable (false)]
		public string MessageId
		{
			get { return ((obj.at() )); }
			set
			{
				try
				{
					obj.ag(value);
				}
				catch(ipm80o __ex)
				{
					throw new IPWorksSMIMESfilemailerException(__ex);
				}
			}
		}

		/// <summary>
		///   The full text of the message to send (without headers).
		/// </summary>
		/// <remarks>
		///   This property contains the full text of the message. It may not include any headers.
		/// </remarks>
	  [
#if !MONO
    Category("SFileMailer"),
    DefaultValue(""),
#endif
    Description("The full text of the message to send (without headers)."),
    Browsable (true)]
		public string MessageText
		{
			get { return ((obj.i() )); }
			set
			{
				try
				{
					obj.d(value);
				}
				catch(ipm80o __ex)
				{
					throw new IPWorksSMIMESfilemailerException(__ex);
				}
			}
		}

		/// <summary>
		///   An RFC 822 compliant string consisting of extra headers.
		/// </summary>
		/// <remarks>
		///   This property is a string containing a list of any extra headers that you wish to insert in the
		/// message. The string must be in the format outlined in RFC 822: "[header 1]<CR><LF>[header 2]<CR><LF>...".
		/// </remarks>
	  [
#if !MONO
    Category("SFileMailer"),
    DesignerSerializationVisibilityAttribute (DesignerSerializationVisibility.Hidden),
    DefaultValue(""),
#endif
    Description("An RFC 822 compliant string consisting of extra headers."),
    Browsable (false)]
		public string OtherHeaders
		{
			get { return ((obj.ce() )); }
			set
			{
				try
				{
					obj.ac(value);
				}
				catch(ipm80o __ex)
				{
					throw new IPWorksSMIMESfilemailerException(__ex);
				}
			}
		}
		/// <summary>
		///   A password for logon to the MailServer.
		/// </summary>
		/// <remarks>
		///   This is the password to be used for logon to the MailServer during the aithentication phase.
		/// </remarks>
	  [
#if !MONO
    Category("SFileMailer"),
    DesignerSerializationVisibilityAttribute (DesignerSerializationVisibility.Hidden),
    DefaultValue(""),
#endif
    Description("A password for logon to the MailServer."),
    Browsable (false)]
		public string Password
		{
			get { return ((obj.am() )); }
			set
			{
				try
				{
					obj.x(value);
				}
				catch(ipm80o __ex)
				{
					throw new IPWorksSMIMESfilemailerException(__ex);
				}
			}
		}




		/// <summary>
		///   Priority of the mail message (optional).
		/// </summary>
		/// <remarks>
		///   This property indicates the urgency of the mail message.
		/// </remarks>
	  [
#if !MONO
    Category("SFileMailer"),
    DefaultValue(SfilemailerPriorities.epUnspecified),
#endif
    Description("Priority of the mail message (optional)."),
    Browsable (true)]
		public SfilemailerPriorities Priority
		{
			get 
			{
				int ret_val = ((obj.ai()));
				return (SfilemailerPriorities) ret_val;
			}
			set
			{
				try
				{
					obj.i((int)value);
				}
				catch(ipm80o __ex)
				{
					throw new IPWorksSMIMESfilemailerException(__ex);
				}
			}
		}


		/// <summary>
		///   Email address to send a read receipt to.
		/// </summary>
		/// <remarks>
		///   If supported by the remote receipient, this is the address to which the remote receipient
		/// is to send a response when the message is read.
		/// </remarks>
	  [
#if !MONO
    Category("SFileMailer"),
#endif
    DefaultValue(""),
    Description("Email address to send a read receipt to."),
    Browsable (true)]
		public string ReadReceiptTo
		{
			get { return ((obj.ap() )); }
			set
			{
				try
				{
					obj.af(value);
				}
				catch(ipm80o __ex)
				{
					throw new IPWorksSMIMESfilemailerException(__ex);
				}
			}
		}

		/// <summary>
		///   A mail address to which to reply (optional).
		/// </summary>
		/// <remarks>
		///   This property contains the mail address to which the message is to be replied to.
		/// </remarks>
	  [
#if !MONO
    Category("SFileMailer"),
#endif
    DefaultValue(""),
    Description("A mail address to which to reply (optional)."),
    Browsable (true)]
		public string ReplyTo
		{
			get { return ((obj.a9() )); }
			set
			{
				try
				{
					obj.u(value);
				}
				catch(ipm80o __ex)
				{
					throw new IPWorksSMIMESfilemailerException(__ex);
				}
			}
		}

		/// <summary>
		///   A comma separated list of addresses for destinations (required).
		/// </summary>
		/// <remarks>
		///   This property contains the address or list of addresses to which the message is sent.
		/// Multiple addresses must be separated by commas. Use SendTo to specify the primary destinations
		/// for the message. Destinations can also be specified using CC or BCC.
		/// </remarks>
	  [
#if !MONO
    Category("SFileMailer"),
#endif
    DefaultValue(""),
    Description("A comma separated list of addresses for destinations (required)."),
    Browsable (true)]
		public string SendTo
		{
			get { return ((obj.ah() )); }
			set
			{
				try
				{
					obj.t(value);
				}
				catch(ipm80o __ex)
				{
					throw new IPWorksSMIMESfilemailerException(__ex);
				}
			}
		}

		/// <summary>
		///   Sensitivity of the mail message (optional).
		/// </summary>
		/// <remarks>
		///   This property indicates whether the message is normal or contains information about
		/// personal, private, or confidential material.
		/// </remarks>
	  [
#if !MONO
    Category("SFileMailer"),
    DefaultValue(SfilemailerSensitivities.esUnspecified),
#endif
    Description("Sensitivity of the mail message (optional)."),
    Browsable (true)]
		public SfilemailerSensitivities Sensitivity
		{
			get 
			{
				int ret_val = ((obj.an()));
				return (SfilemailerSensitivities) ret_val;
			}
			set
			{
				try
				{
					obj.j((int)value);
				}
				catch(ipm80o __ex)
				{
					throw new IPWorksSMIMESfilemailerException(__ex);
				}
			}
		}


		/// <summary>
		///   Textual description of the signature hash algorithm.
		/// </summary>
		/// <remarks>
		///   This property describes the signature hash algorithm selected.
		/// </remarks>
	  [
#if !MONO
    Category("SFileMailer"),
    DefaultValue("SHA1"),
#endif
    Description("Textual description of the signature hash algorithm."),
    Browsable (true)]
		public string SigningAlgorithm
		{
			get { return ((obj.d() )); }
			set
			{
				try
				{
					obj.a(value);
				}
				catch(ipm80o __ex)
				{
					throw new IPWorksSMIMESfilemailerException(__ex);
				}
			}
		}

		/// <summary>
		///   The subject of the mail message (optional).
		/// </summary>
		/// <remarks>
		///   This text will appear in the subject header of the mail message.
		/// </remarks>
	  [
#if !MONO
    Category("SFileMailer"),
    DefaultValue(""),
#endif
    Description("The subject of the mail message (optional)."),
    Browsable (true)]
		public string Subject
		{
			get { return ((obj.@as() )); }
			set
			{
				try
				{
					obj.ah(value);
				}
				catch(ipm80o __ex)
				{
					throw new IPWorksSMIMESfilemailerException(__ex);
				}
			}
		}

		/// <summary>
		///   A timeout for the component.
		/// </summary>
		/// <remarks>
		///   This property indicates the amount of time in seconds the component will wait for a response to a request.
		/// If a response is not generated in the time period specified the action will be cancelled.
		/// </remarks>
	  [
#if !MONO
    Category("SFileMailer"),
    DefaultValue(60),
#endif
    Description("A timeout for the component."),
    Browsable (true)]
		public int Timeout
		{
			get { return ((obj.di() )); }
			set
			{
				try
				{
					obj.bd(value);
				}
				catch(ipm80o __ex)
				{
					throw new IPWorksSMIMESfilemailerException(__ex);
				}
			}
		}
#if !MONO
    [DefaultValue("")]
#endif
    [DesignerSerializationVisibilityAttribute (DesignerSerializationVisibility.Hidden)]
		/// <summary>
		///   A user identifier to login as in the MailServer.
		/// </summary>
		/// <remarks>
		///   This is the User identifier to be used to login to the MailServer.
		/// </remarks>
	  [
#if !MONO
    Category("SFileMailer"),
#endif
    Description("A user identifier to login as in the MailServer."),
    Browsable (false)]
		public string User
		{
			get { return ((obj.au() )); }
			set
			{
				try
				{
					obj.p(value);
				}
				catch(ipm80o __ex)
				{
					throw new IPWorksSMIMESfilemailerException(__ex);
				}
			}
		}

		/// <summary>
		/// Adds a file to the end of the Attachments list.
		/// </summary>
		public void AddAttachment(string fileName)
		{
      if (!rtk_pass)
      {
        ipm80bn.a(41, typeof(nsoftware.IPWorksSMIME.Sfilemailer), rtk );
        rtk_pass = true;
      }
			try
			{
				obj.c(fileName);
			}
			catch(ipm80o __ex)
			{
				throw new IPWorksSMIMESfilemailerException(__ex);
			}
		}
		/// <summary>
		/// Adds a certificate to the list of recipients' certificates needed to encrypt to multiple recipients.
		/// </summary>
		public void AddRecipientCert(byte[] certEncoded)
		{
      if (!rtk_pass)
      {
        ipm80bn.a(41, typeof(nsoftware.IPWorksSMIME.Sfilemailer), rtk );
        rtk_pass = true;
      }
			try
			{
				obj.a(certEncoded);
			}
			catch(ipm80o __ex)
			{
				throw new IPWorksSMIMESfilemailerException(__ex);
			}
		}
		/// <summary>
		/// Set or retrieve a configuration setting.
		/// </summary>
		public string Config(string configurationString)
		{
      if (!rtk_pass)
      {
        ipm80bn.a(41, typeof(nsoftware.IPWorksSMIME.Sfilemailer), rtk );
        rtk_pass = true;
      }
			try
			{
				return ((obj.ar(configurationString)));
			}
			catch(ipm80o __ex)
			{
				throw new IPWorksSMIMESfilemailerException(__ex);
			}
		}
		/// <summary>
		/// Initializes an SMTP connection.
		/// </summary>
		public void Connect()
		{
      if (!rtk_pass)
      {
        ipm80bn.a(41, typeof(nsoftware.IPWorksSMIME.Sfilemailer), rtk );
        rtk_pass = true;
      }
			try
			{
				obj.bf();
			}
			catch(ipm80o __ex)
			{
				throw new IPWorksSMIMESfilemailerException(__ex);
			}
		}
		/// <summary>
		/// Disconnects from the SMTP server.
		/// </summary>
		public void Disconnect()
		{
      if (!rtk_pass)
      {
        ipm80bn.a(41, typeof(nsoftware.IPWorksSMIME.Sfilemailer), rtk );
        rtk_pass = true;
      }
			try
			{
				obj.p();
			}
			catch(ipm80o __ex)
			{
				throw new IPWorksSMIMESfilemailerException(__ex);
			}
		}
		/// <summary>
		/// Bring the system in sync by processing all pending internal events (if ProcessingMode=modeAutomatic).
		/// </summary>
		public void DoEvents()
		{
      if (!rtk_pass)
      {
        ipm80bn.a(41, typeof(nsoftware.IPWorksSMIME.Sfilemailer), rtk );
        rtk_pass = true;
      }
			try
			{
				obj.dh();
			}
			catch(ipm80o __ex)
			{
				throw new IPWorksSMIMESfilemailerException(__ex);
			}
		}
		/// <summary>
		/// Encrypts a message using CMS.
		/// </summary>
		public void Encrypt()
		{
      if (!rtk_pass)
      {
        ipm80bn.a(41, typeof(nsoftware.IPWorksSMIME.Sfilemailer), rtk );
        rtk_pass = true;
      }
			try
			{
				obj.f();
			}
			catch(ipm80o __ex)
			{
				throw new IPWorksSMIMESfilemailerException(__ex);
			}
		}

		/// <summary>
		/// Interrupt the current method.
		/// </summary>
		/// <remarks>
		///   If this method is called during another method execution, that method will be interrupted. Otherwise
		/// this method does nothing.
		/// </remarks>
		public void Interrupt()
		{
      if (!rtk_pass)
      {
        ipm80bn.a(41, typeof(nsoftware.IPWorksSMIME.Sfilemailer), rtk );
        rtk_pass = true;
      }
			try
			{
				obj.k();
			}
			catch(ipm80o __ex)
			{
				throw new IPWorksSMIMESfilemailerException(__ex);
			}
		}

		/// <summary>
		/// Processes all files in the specfied queue directory.
		/// </summary>
		public void ProcessQueue(string queueDir)
		{
      if (!rtk_pass)
      {
        ipm80bn.a(41, typeof(nsoftware.IPWorksSMIME.Sfilemailer), rtk );
        rtk_pass = true;
      }
			try
			{
				obj.ab(queueDir);
			}
			catch(ipm80o __ex)
			{
				throw new IPWorksSMIMESfilemailerException(__ex);
			}
		}
		/// <summary>
		/// Puts the message on the queue in the specified directory.
		/// </summary>
		public string Queue(string queueDir)
		{
      if (!rtk_pass)
      {
        ipm80bn.a(41, typeof(nsoftware.IPWorksSMIME.Sfilemailer), rtk );
        rtk_pass = true;
      }
			try
			{
				return ((obj.k(queueDir)));
			}
			catch(ipm80o __ex)
			{
				throw new IPWorksSMIMESfilemailerException(__ex);
			}
		}
		/// <summary>
		/// Resets the component to its initial state.
		/// </summary>
		/// <remarks>
		///   This method is used for the class to reset all header values (including optional headers) to NULL,
		/// clear attachments and authentication info. It may be useful to call this method after having sent a
		/// message.
		/// </remarks>
		public void ResetHeaders()
		{
      if (!rtk_pass)
      {
        ipm80bn.a(41, typeof(nsoftware.IPWorksSMIME.Sfilemailer), rtk );
        rtk_pass = true;
      }
			try
			{
				obj.aw();
			}
			catch(ipm80o __ex)
			{
				throw new IPWorksSMIMESfilemailerException(__ex);
			}
		}
		/// <summary>
		/// Send the message to the SMTPServer specified or queues them if MessageQueueDir is set.
		/// </summary>
		public void Send()
		{
      if (!rtk_pass)
      {
        ipm80bn.a(41, typeof(nsoftware.IPWorksSMIME.Sfilemailer), rtk );
        rtk_pass = true;
      }
			try
			{
				obj.cd();
			}
			catch(ipm80o __ex)
			{
				throw new IPWorksSMIMESfilemailerException(__ex);
			}
		}
		/// <summary>
		/// Set a stream from which the content of the MessageText is to be read.
		/// </summary>
		public void SetMessageStream(System.IO.Stream messageStream)
		{
      if (!rtk_pass)
      {
        ipm80bn.a(41, typeof(nsoftware.IPWorksSMIME.Sfilemailer), rtk );
        rtk_pass = true;
      }
			try
			{
				obj.b(ipm80g.a(messageStream));
			}
			catch(ipm80o __ex)
			{
				throw new IPWorksSMIMESfilemailerException(__ex);
			}
		}
		/// <summary>
		/// Signs a message using CMS.
		/// </summary>
		public void Sign()
		{
      if (!rtk_pass)
      {
        ipm80bn.a(41, typeof(nsoftware.IPWorksSMIME.Sfilemailer), rtk );
        rtk_pass = true;
      }
			try
			{
				obj.b();
			}
			catch(ipm80o __ex)
			{
				throw new IPWorksSMIMESfilemailerException(__ex);
			}
		}
		/// <summary>
		/// Signs and encrypts a message using CMS.
		/// </summary>
		public void SignAndEncrypt()
		{
      if (!rtk_pass)
      {
        ipm80bn.a(41, typeof(nsoftware.IPWorksSMIME.Sfilemailer), rtk );
        rtk_pass = true;
      }
			try
			{
				obj.c();
			}
			catch(ipm80o __ex)
			{
				throw new IPWorksSMIMESfilemailerException(__ex);
			}
		}

		public delegate void OnConnectionStatusHandler(object sender, SfilemailerConnectionStatusEventArgs e);
		public delegate void OnEndTransferHandler(object sender, SfilemailerEndTransferEventArgs e);
		public delegate void OnErrorHandler(object sender, SfilemailerErrorEventArgs e);
		public delegate void OnPITrailHandler(object sender, SfilemailerPITrailEventArgs e);
		public delegate void OnStartTransferHandler(object sender, SfilemailerStartTransferEventArgs e);
		public delegate void OnTransferHandler(object sender, SfilemailerTransferEventArgs e);
	}


	///<summary>
	/// Provides data for the OnConnectionStatus event of the Sfilemailer class.
	///</summary>
	///<see cref="nsoftware.IPWorksSMIME.Sfilemailer.OnConnectionStatusHandler"/>
	public class SfilemailerConnectionStatusEventArgs : System.EventArgs
	{
		/// <summary>
		///   The type of connection event that has occurred.
		/// </summary>
		/// <remarks>
		///   This is a descriptive string of the connection event that just occurred, such as "CONNECTED" or "DISCONNECTED".
		/// </remarks>
		public string _ConnectionEvent;

		/// <summary>
		///   An HTTP:-style code indicating the status of the event.
		/// </summary>
		/// <remarks>
		///   An HTPT-style numeric code indicating the status of the operation. Zero indicates a normal connection while
		/// values of 400 and above indicate an error.
		/// </remarks>
		public int _StatusCode;

		/// <summary>
		///   A human-readable description explaining that status code.
		/// </summary>
		/// <remarks>
		///   This is a human-readable description of the operation (if there is one) corresponding to the value returned
		/// in the StatusCode property.
		/// </remarks>
		public string _Description;

		/// <summary>
		/// The type of connection event that has occurred.
		/// </summary>
		/// <remarks>
		///   This is a descriptive string of the connection event that just occurred, such as "CONNECTED" or "DISCONNECTED".
		/// </remarks>
		public string ConnectionEvent { get { return _ConnectionEvent; } }

		/// <summary>
		/// An HTTP:-style code indicating the status of the event.
		/// </summary>
		/// <remarks>
		///   An HTPT-style numeric code indicating the status of the operation. Zero indicates a normal connection while
		/// values of 400 and above indicate an error.
		/// </remarks>
		public int StatusCode { get { return _StatusCode; } }

		/// <summary>
		/// A human-readable description explaining that status code.
		/// </summary>
		/// <remarks>
		///   This is a human-readable description of the operation (if there is one) corresponding to the value returned
		/// in the StatusCode property.
		/// </remarks>
		public string Description { get { return _Description; } }
	}

	///<summary>
	/// Provides data for the OnEndTransfer event of the Sfilemailer class.
	///</summary>
	///<see cref="nsoftware.IPWorksSMIME.Sfilemailer.OnEndTransferHandler"/>
	public class SfilemailerEndTransferEventArgs : System.EventArgs
	{
		/// <summary>
		///   This parameter returns the direction of the file transfer.
		/// </summary>
		/// <remarks>
		///   This parameter returns the direction of the file transfer. A value of 0 means the transfer is from the
		/// server to the client. A value of 1 indicates the file transfer is from the client to the server.
		/// </remarks>
		public int _Direction;

		/// <summary>
		/// This parameter returns the direction of the file transfer.
		/// </summary>
		/// <remarks>
		///   This parameter returns the direction of the file transfer. A value of 0 means the transfer is from the
		/// server to the client. A value of 1 indicates the file transfer is from the client to the server.
		/// </remarks>
		public int Direction { get { return _Direction; } }
	}

	///<summary>
	/// Provides data for the OnError event of the Sfilemailer class.
	///</summary>
	///<see cref="nsoftware.IPWorksSMIME.Sfilemailer.OnErrorHandler"/>
	public class SfilemailerErrorEventArgs : System.EventArgs
	{
		/// <summary>
		///   Error code sent by the server or generated by the component.
		/// </summary>
		/// <remarks>
		///   Error code sent by the server or generated by the component. When the code is between 400-500,
		/// then it is a protocol specific error.  Trappable Error codes (defined by the component) are
		/// between 10001 and 10100.
		/// </remarks>
		public int _ErrorCode;

		/// <summary>
		///   Error message sent by the server or generated by the component.
		/// </summary>
		/// <remarks>
		///   Error message sent by the server or generated by the component.
		/// </remarks>
		public string _Description;

		/// <summary>
		/// Error code sent by the server or generated by the component.
		/// </summary>
		/// <remarks>
		///   Error code sent by the server or generated by the component. When the code is between 400-500,
		/// then it is a protocol specific error.  Trappable Error codes (defined by the component) are
		/// between 10001 and 10100.
		/// </remarks>
		public int ErrorCode { get { return _ErrorCode; } }

		/// <summary>
		/// Error message sent by the server or generated by the component.
		/// </summary>
		/// <remarks>
		///   Error message sent by the server or generated by the component.
		/// </remarks>
		public string Description { get { return _Description; } }
	}

	///<summary>
	/// Provides data for the OnPITrail event of the Sfilemailer class.
	///</summary>
	///<see cref="nsoftware.IPWorksSMIME.Sfilemailer.OnPITrailHandler"/>
	public class SfilemailerPITrailEventArgs : System.EventArgs
	{
		/// <summary>
		///   The direction of the message.
		/// </summary>
		/// <remarks>
		///   The direction of the message. A value of 0 means the message is sent by the client.
		/// A value of 1 indicates the message is from the server.
		/// </remarks>
		public int _Direction;

		/// <summary>
		///   The actual message.
		/// </summary>
		/// <remarks>
		///   This is the actual content of the communication between the client and the server.
		/// </remarks>
		public string _Message;

		/// <summary>
		/// The direction of the message.
		/// </summary>
		/// <remarks>
		///   The direction of the message. A value of 0 means the message is sent by the client.
		/// A value of 1 indicates the message is from the server.
		/// </remarks>
		public int Direction { get { return _Direction; } }

		/// <summary>
		/// The actual message.
		/// </summary>
		/// <remarks>
		///   This is the actual content of the communication between the client and the server.
		/// </remarks>
		public string Message { get { return _Message; } }
	}

	///<summary>
	/// Provides data for the OnStartTransfer event of the Sfilemailer class.
	///</summary>
	///<see cref="nsoftware.IPWorksSMIME.Sfilemailer.OnStartTransferHandler"/>
	public class SfilemailerStartTransferEventArgs : System.EventArgs
	{
		/// <summary>
		///   This parameter returns the direction of the file transfer.
		/// </summary>
		/// <remarks>
		///   This parameter returns the direction of the file transfer. A value of 0 means the transfer is from the
		/// server to the client. A value of 1 indicates the file transfer is from the client to the server.
		/// </remarks>
		public int _Direction;

		/// <summary>
		/// This parameter returns the direction of the file transfer.
		/// </summary>
		/// <remarks>
		///   This parameter returns the direction of the file transfer. A value of 0 means the transfer is from the
		/// server to the client. A value of 1 indicates the file transfer is from the client to the server.
		/// </remarks>
		public int Direction { get { return _Direction; } }
	}

	///<summary>
	/// Provides data for the OnTransfer event of the Sfilemailer class.
	///</summary>
	///<see cref="nsoftware.IPWorksSMIME.Sfilemailer.OnTransferHandler"/>
	public class SfilemailerTransferEventArgs : System.EventArgs
	{
		/// <summary>
		///   This parameter returns the direction of the file transfer.
		/// </summary>
		/// <remarks>
		///   This parameter returns the direction of the file transfer. A value of 0 means the transfer is from the
		/// server to the client. A value of 1 indicates the file transfer is from the client to the server.
		/// </remarks>
		public int _Direction;

		/// <summary>
		///   Returns the total number of bytes that have been sent or received.
		/// </summary>
		/// <remarks>
		///   This parameter returns the total number of bytes that have been sent or received, including
		/// this last packet.
		/// </remarks>
		public long _BytesTransferred;

		/// <summary>
		///   Indicates the approximate percentage of the file that has been transferred.
		/// </summary>
		/// <remarks>
		///   This parameter indicates the approximate percentage of the overall file transfer that has been completed;
		/// the value is between 0 and 100.
		/// </remarks>
		public int _PercentDone;

		/// <summary>
		/// This parameter returns the direction of the file transfer.
		/// </summary>
		/// <remarks>
		///   This parameter returns the direction of the file transfer. A value of 0 means the transfer is from the
		/// server to the client. A value of 1 indicates the file transfer is from the client to the server.
		/// </remarks>
		public int Direction { get { return _Direction; } }

		/// <summary>
		/// Returns the total number of bytes that have been sent or received.
		/// </summary>
		/// <remarks>
		///   This parameter returns the total number of bytes that have been sent or received, including
		/// this last packet.
		/// </remarks>
		public long BytesTransferred { get { return _BytesTransferred; } }

		/// <summary>
		/// Indicates the approximate percentage of the file that has been transferred.
		/// </summary>
		/// <remarks>
		///   This parameter indicates the approximate percentage of the overall file transfer that has been completed;
		/// the value is between 0 and 100.
		/// </remarks>
		public int PercentDone { get { return _PercentDone; } }
	}
}
