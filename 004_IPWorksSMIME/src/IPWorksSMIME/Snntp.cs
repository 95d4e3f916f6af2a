/*
 * Wraps an internal SnntpCore instance as a designer-friendly Component. Every property and public
 * method forwards to that core and turns its CoreException into IPWorksSMIMESnntpException. Core
 * callbacks come back through explicit ipm80hg interface methods, which raise the public events,
 * on a Windows Forms Control's thread if InvokeThrough is set. The constructor seeds core defaults
 * that match the DefaultValue attributes, then picks a licensing path. Each public method runs a
 * one-time runtime key check, guarded by rtk_pass, before it reaches the core, so calls made
 * before any key is known still go through that check once.
 */
using nsoftware.core;
using CoreException = nsoftware.core.ipm80o;

namespace nsoftware.IPWorksSMIME {
  using System;
  using System.IO;
  using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Security.Permissions;

#pragma warning disable CS1591

  /// <summary>
  /// The class holds no protocol logic of its own: state lives in obj. The private fields here only
  /// track licensing, event subscribers and the optional invoking Control.
  /// </summary>
  [System.ComponentModel.DefaultEvent("OnTransfer")]
  [System.ComponentModel.LicenseProvider(typeof(SnntpExtraValues))]
  public class Snntp : System.ComponentModel.Component, ISnntpEvents {
    /// <summary>
    /// Core instance created in the constructor. Every property getter, setter and public method
    /// delegates to it, and Dispose releases it.
    /// </summary>
    internal SnntpCore obj;

    /// <summary>
    /// Runtime key. It comes from the constructor argument or the RuntimeLicense setter, or the
    /// RuntimeLicense getter fills it when it is empty. The per-method check passes whatever value
    /// it holds at the first call.
    /// </summary>
    private String rtk;
    /// <summary>
    /// Set only on the final constructor branch, from LicenseManager.Validate. On every other path
    /// it stays null, and MyDispose skips it.
    /// </summary>
    private System.ComponentModel.License license = null;
    
    /// <summary>
    /// Returns null, and callers take null to mean no HTTP context is present.
    /// </summary>
    private static object GetHttpContextBase() {
      return null;
    }

    /// <summary>
    /// The try/catch means an exception thrown while probing for a context also yields null, so the
    /// constructor never fails at this step.
    /// </summary>
    private static object GetHttpContext() {
      try {
        return GetHttpContextBase();
      } catch  {
        return null;
      }
    }
    // The constructors.    
    public Snntp() : this(null, null) {
    }

    /// <summary>
    /// Supplies a key directly, which takes the explicit-key branch of the main constructor.
    /// </summary>
    public Snntp(String rtk) : this(null, rtk) {
    }

    /// <summary>
    /// Designer-style constructor. Passing a container lets that container own and dispose the
    /// component.
    /// </summary>
    public Snntp(System.ComponentModel.IContainer container) : this(container, null) {

    }


    /// <summary>
    /// False until a runtime key check has run. Each public method tests it and, if false, calls
    /// ipm80bn.a with the current rtk. It sets the flag only after that call returns, so a throwing
    /// check is retried on the next method call.
    /// </summary>
    private bool rtk_pass = false;
    /// <summary>
    /// Steps run in this order: register with the container, build and configure the core, then
    /// choose a licensing path. The licensing choice comes last, so a license failure on the final
    /// branch throws after the core already exists.
    /// </summary>
    public Snntp(System.ComponentModel.IContainer container, String rtk) {

      // Component.Dispose later removes the component from this container, which lets a form's
      // designer-generated container dispose it.
      if (container != null) container.Add(this);
      try {
        obj = new SnntpCore(this, this);
        // These values mirror the DefaultValue attributes on CurrentArticle, CurrentGroup,
        // EncryptingAlgorithm, IncludeCertificate, IncludeChain, NewsServer, Password,
        // SigningAlgorithm, Timeout and User. The designer compares against those attributes when
        // it decides what to persist.
        obj.setCurrentArticle("");
        obj.setCurrentGroup("");
        obj.setEncryptingAlgorithm("3DES");
        obj.setIncludeCertificate(true);
        obj.setIncludeChain(false);
        obj.setNewsServer("");
        obj.setPassword("");
        obj.setSigningAlgorithm("SHA1");
        obj.setTimeout(60);
        obj.setUser("");
      }
      catch (CoreException) { }
      // When ipm80h4.a() returns true, rtk_pass is set at once. No key is stored and public
      // methods never run their per-call check.
      if (ipm80h4.a()) rtk_pass = true;
      else {
        // Explicit-key path. The key is stored, checked once here, and rtk_pass is set so later
        // method calls skip the check.
        if (rtk != null) {
          this.rtk = rtk;
          ipm80bn.a(25, typeof(Snntp), rtk);
          rtk_pass = true; 
        } 
        else if (GetHttpContext() != null && System.ComponentModel.LicenseManager.CurrentContext.UsageMode == System.ComponentModel.LicenseUsageMode.Runtime)     {
            // The lock on the LicenseManager type keeps other threads in this code from swapping
            // CurrentContext while this thread has replaced it.
            lock (typeof(System.ComponentModel.LicenseManager)) {
                 System.ComponentModel.LicenseContext oldContext = System.ComponentModel.LicenseManager.CurrentContext;
                  try {
                      System.ComponentModel.LicenseManager.CurrentContext =
                          new ipm80go();
                      // LockContext stops any other code from replacing CurrentContext until
                      // UnlockContext is called with the same static key object.
                      System.ComponentModel.LicenseManager.LockContext(licenseManagerLock); 

                     // The returned License is discarded on this path, so the license field stays
                     // null. Any failure is swallowed by the empty catch below.
                     System.ComponentModel.LicenseManager.Validate(typeof(Snntp), this); 

                  } catch (Exception){
                    
                  }
                  finally {
                      // UnlockContext must run before CurrentContext is reassigned, because
                      // LicenseManager refuses to change CurrentContext while it is locked. The
                      // finally block guarantees both steps even when Validate throws.
                      System.ComponentModel.LicenseManager.UnlockContext(licenseManagerLock);
                      System.ComponentModel.LicenseManager.CurrentContext = oldContext;
                }
                }
            }
            else license = System.ComponentModel.LicenseManager.Validate(typeof(Snntp), this);

      }
    }

    /// <summary>
    /// A null or empty stored key makes the getter try ipm80bn.a to produce one. The setter ignores
    /// null and empty values and treats "-" as a request to clear the key.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), DefaultValue("")]
    [System.ComponentModel.Category("SNNTP")]
    [System.ComponentModel.Description("Runtime license key (derived automatically from the development license).")]
    public string RuntimeLicense {
      get {
        // The rtk_status out-value is local and never read after the call. Any exception leaves
        // rtk as it was.
        if (this.rtk == null || this.rtk.Length <= 0) {
          try {
            int rtk_status = 0;
            rtk = ipm80bn.a(25, typeof(Snntp), ref rtk_status);

          }
          catch (Exception) { }
        }

        // Callers never receive null: a missing key reads as an empty string.
        if (rtk == null) return "";
        return rtk;
      }
      set {
        // Example: setting "-" first stores "-" (length 1), then the next line replaces it with
        // null. The following read therefore goes back to the derivation step above.
        if (value != null && value.Length > 0) rtk = value;
        if (value == "-") rtk = null;
      }
    }

    /// <summary>
    /// The license is nulled after disposal so a second Dispose call does not dispose it again. The
    /// core is disposed either way.
    /// </summary>
    private void MyDispose() {
      if (license != null) { license.Dispose(); license = null; }
      obj.Dispose();
    }

    /// <summary>
    /// The try/finally ensures base.Dispose, which removes the component from its site's container,
    /// still runs when disposing the core throws.
    /// </summary>
    protected override void Dispose(bool disposing) {
      try {
        MyDispose();
      } finally {
        base.Dispose(disposing);
      }
    }
    

    // initialize events
    private OnConnectionStatusHandler onConnectionStatus;
    /// <summary>
    /// Backing delegates for the events below. Each dispatcher reads its field and does nothing,
    /// not even building event args, when the field is null.
    /// </summary>
    private OnErrorHandler onError;
    private OnGroupListHandler onGroupList;
    private OnGroupOverviewHandler onGroupOverview;
    private OnGroupSearchHandler onGroupSearch;
    private OnHeaderHandler onHeader;
    private OnPITrailHandler onPITrail;
    private OnTransferHandler onTransfer;
    private OnEndTransferHandler onEndTransfer;
    private OnStartTransferHandler onStartTransfer;


    /// <summary>
    /// The getter returns a fixed string and the setter discards input, so the designer can show
    /// this property without anything changing.
    /// </summary>
    [System.ComponentModel.Description("Information about the component. Click to visit the product web page.")]
    [ParenthesizePropertyName(true), DefaultValue("IP*Works! S/MIME V8 - www.vendor.example")]
    [System.ComponentModel.Editor(typeof(AboutSnntpTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public string About {
      get {
        return "IP*Works! S/MIME V8 [Build 4121]";
      }
      set {}
    }

    /// <summary>
    /// On instance accessors, MethodImplOptions.Synchronized locks on this. The marshaling
    /// dispatchers also hold lock(this), so subscribing or unsubscribing blocks while a marshaled
    /// event is in flight.
    /// </summary>
    [System.ComponentModel.Description("Fired to indicate changes in connection state.")]
    public event OnConnectionStatusHandler OnConnectionStatus {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add { onConnectionStatus += value; }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove { onConnectionStatus -= value; }
    }

    [System.ComponentModel.Description("Information about errors during data delivery.")]
    public event OnErrorHandler OnError {
       [MethodImpl(MethodImplOptions.Synchronized)]
       add { onError += value; }
       [MethodImpl(MethodImplOptions.Synchronized)]
        remove { onError -= value; }
    }

    [System.ComponentModel.Description("Fired while group data transfers (during group listings).")]
    public event OnGroupListHandler OnGroupList {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add { onGroupList += value; }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove { onGroupList -= value; }
    }

    [System.ComponentModel.Description("Fired for each line of article overview data (during group overviews).")]
    public event OnGroupOverviewHandler OnGroupOverview {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add { onGroupOverview += value; }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove { onGroupOverview -= value; }
    }

    [System.ComponentModel.Description("Fired for each line of group search data (during group searches).")]
    public event OnGroupSearchHandler OnGroupSearch {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add { onGroupSearch += value; }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove { onGroupSearch -= value; }
    }

    [System.ComponentModel.Description("Fired for every article header being retrieved during article retrieval.")]
    public event OnHeaderHandler OnHeader {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add { onHeader += value; }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove { onHeader -= value; }
    }

    [System.ComponentModel.Description("Traces the commands sent to the news server, and the respective replies.")]
    public event OnPITrailHandler OnPITrail {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add { onPITrail += value; }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove { onPITrail -= value; }
    }

    [System.ComponentModel.Description("Fired while the article text gets transferred (to or from the NewsServer ).")]
    public event OnTransferHandler OnTransfer {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add { onTransfer += value; }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove { onTransfer -= value; }
    }

    [System.ComponentModel.Description("Fired when the article text completes transferring.")]
    public event OnEndTransferHandler OnEndTransfer {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add { onEndTransfer += value; }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove { onEndTransfer -= value; }
    }

    [System.ComponentModel.Description("Fired when the article text starts transferring.")]
    public event OnStartTransferHandler OnStartTransfer {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add { onStartTransfer += value; }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove { onStartTransfer -= value; }
    }

    // Event Invocation
    void ipm80hg.a(string connectionEvent, int statusCode, string description) {
      
      // Every dispatcher follows this pattern. It fills event args, then either marshals to
      // invoker's thread or calls the handler on the current thread. A handler exception becomes a
      // CoreException with code -1, which is raised to OnError directly (never through invoker)
      // and then passed to obj.ReportError.
      if (onConnectionStatus != null) {
        SnntpConnectionStatusEventArgs e = new SnntpConnectionStatusEventArgs();
        e._ConnectionEvent = connectionEvent;
        e._StatusCode = statusCode;
        e._Description = description;
      
        try {
          // Marshaling happens only when a Control is set and reports InvokeRequired. With no
          // Control, or when already on its thread, the handler runs synchronously on the calling
          // thread.
          if (invoker != null && invoker.InvokeRequired) { 
            lock (this) {
              // BeginInvoke plus a polling loop replaces a blocking Invoke. The loop calls
              // ipm80gg.a(this, 10) between IsCompleted checks until the UI thread has run the
              // handler.
              IAsyncResult ar = invoker.BeginInvoke(onConnectionStatus, new object[] {this, e});
              while (!ar.IsCompleted)
              {
                ipm80gg.a(this, 10);
              }
              // EndInvoke rethrows an exception raised by the handler on the UI thread, which lets
              // the catch below handle it the same way as a direct-call failure.
              invoker.EndInvoke(ar);
            }
          } else
            onConnectionStatus(this, e);
        } catch (Exception ex) {
          // Example: a handler that throws "bad value" turns into a CoreException with message
          // "External application error: bad value" and code -1.
          CoreException ex2 = new CoreException(ex, -1, "External application error: " + ex.Message);
          if (onError != null) {
            SnntpErrorEventArgs ex3 = new SnntpErrorEventArgs();
            ex3._ErrorCode = ex2.a();
            ex3._Description = ex2.Message;
            onError(this, ex3);
          }
          // ReportError runs after the OnError notification, and whether or not any OnError
          // subscriber exists.
          obj.ReportError(ex2);
        }
      }
    }

    /// <summary>
    /// Error dispatcher. Unlike the others, a failing OnError handler is not reported back to
    /// OnError, which would recurse. It goes only to obj.ReportError.
    /// </summary>
    void ipm80hg.c(int errorCode, string description) {
      
      if (onError != null) {
        SnntpErrorEventArgs e = new SnntpErrorEventArgs();
        e._ErrorCode = errorCode;
        e._Description = description;
      
        try {
          // Marshaling here uses the same poll-until-complete loop as the other dispatchers, under
          // lock(this).
          if (invoker != null && invoker.InvokeRequired) { 
            lock (this) {
              IAsyncResult ar = invoker.BeginInvoke(onError, new object[] {this, e});
              while (!ar.IsCompleted)
              {
                ipm80gg.a(this, 10);
              }
              invoker.EndInvoke(ar);
            }
          } else
            onError(this, e);
        } catch (Exception ex) {
          // Code -1 marks this as an application-side failure rather than one reported by the
          // core.
          CoreException ex2 = new CoreException(ex, -1, "External application error: " + ex.Message);
          obj.ReportError(ex2);
        }
      }
    }

    /// <summary>
    /// Raised by the core with one group's name, article-number bounds and posting flag per call.
    /// </summary>
    void ipm80hg.a(string group, int firstArticle, int lastArticle, bool canPost) {
      
      if (onGroupList != null) {
        SnntpGroupListEventArgs e = new SnntpGroupListEventArgs();
        e._Group = group;
        e._FirstArticle = firstArticle;
        e._LastArticle = lastArticle;
        e._CanPost = canPost;
      
        try {
          // When OnGroupList is unsubscribed nothing reaches this point. A handler failure here
          // still notifies OnError before ReportError.
          if (invoker != null && invoker.InvokeRequired) { 
            lock (this) {
              IAsyncResult ar = invoker.BeginInvoke(onGroupList, new object[] {this, e});
              while (!ar.IsCompleted)
              {
                ipm80gg.a(this, 10);
              }
              invoker.EndInvoke(ar);
            }
          } else
            onGroupList(this, e);
        } catch (Exception ex) {
          CoreException ex2 = new CoreException(ex, -1, "External application error: " + ex.Message);
          if (onError != null) {
            SnntpErrorEventArgs ex3 = new SnntpErrorEventArgs();
            ex3._ErrorCode = ex2.a();
            ex3._Description = ex2.Message;
            onError(this, ex3);
          }
          obj.ReportError(ex2);
        }
      }
    }

    /// <summary>
    /// Carries nine overview values per call, copied one-to-one into SnntpGroupOverviewEventArgs.
    /// </summary>
    void ipm80hg.a(int articleNumber, string subject, string from, string articleDate, string messageId, string references, int articleSize, int articleLines, string otherHeaders) {
      
      if (onGroupOverview != null) {
        SnntpGroupOverviewEventArgs e = new SnntpGroupOverviewEventArgs();
        e._ArticleNumber = articleNumber;
        e._Subject = subject;
        e._From = from;
        e._ArticleDate = articleDate;
        e._MessageId = messageId;
        e._References = references;
        e._ArticleSize = articleSize;
        e._ArticleLines = articleLines;
        e._OtherHeaders = otherHeaders;
      
        try {
          // Same marshaling rule as above. The args object is built before marshaling, so the UI
          // thread sees the values captured on the core's thread.
          if (invoker != null && invoker.InvokeRequired) { 
            lock (this) {
              IAsyncResult ar = invoker.BeginInvoke(onGroupOverview, new object[] {this, e});
              while (!ar.IsCompleted)
              {
                ipm80gg.a(this, 10);
              }
              invoker.EndInvoke(ar);
            }
          } else
            onGroupOverview(this, e);
        } catch (Exception ex) {
          CoreException ex2 = new CoreException(ex, -1, "External application error: " + ex.Message);
          if (onError != null) {
            SnntpErrorEventArgs ex3 = new SnntpErrorEventArgs();
            ex3._ErrorCode = ex2.a();
            ex3._Description = ex2.Message;
            onError(this, ex3);
          }
          obj.ReportError(ex2);
        }
      }
    }

    /// <summary>
    /// Carries an article number and the matched header text for a single search result.
    /// </summary>
    void ipm80hg.a(int articleNumber, string header) {
      
      if (onGroupSearch != null) {
        SnntpGroupSearchEventArgs e = new SnntpGroupSearchEventArgs();
        e._ArticleNumber = articleNumber;
        e._Header = header;
      
        try {
          // Marshaling and error handling match the overview dispatcher above.
          if (invoker != null && invoker.InvokeRequired) { 
            lock (this) {
              IAsyncResult ar = invoker.BeginInvoke(onGroupSearch, new object[] {this, e});
              while (!ar.IsCompleted)
              {
                ipm80gg.a(this, 10);
              }
              invoker.EndInvoke(ar);
            }
          } else
            onGroupSearch(this, e);
        } catch (Exception ex) {
          CoreException ex2 = new CoreException(ex, -1, "External application error: " + ex.Message);
          if (onError != null) {
            SnntpErrorEventArgs ex3 = new SnntpErrorEventArgs();
            ex3._ErrorCode = ex2.a();
            ex3._Description = ex2.Message;
            onError(this, ex3);
          }
          obj.ReportError(ex2);
        }
      }
    }

    /// <summary>
    /// Carries one header field name and its value per call.
    /// </summary>
    void ipm80hg.a(string field, string value) {
      
      if (onHeader != null) {
        SnntpHeaderEventArgs e = new SnntpHeaderEventArgs();
        e._Field = field;
        e._Value = value;
      
        try {
          // A handler failure here reaches OnError and ReportError like the other dispatchers.
          if (invoker != null && invoker.InvokeRequired) { 
            lock (this) {
              IAsyncResult ar = invoker.BeginInvoke(onHeader, new object[] {this, e});
              while (!ar.IsCompleted)
              {
                ipm80gg.a(this, 10);
              }
              invoker.EndInvoke(ar);
            }
          } else
            onHeader(this, e);
        } catch (Exception ex) {
          CoreException ex2 = new CoreException(ex, -1, "External application error: " + ex.Message);
          if (onError != null) {
            SnntpErrorEventArgs ex3 = new SnntpErrorEventArgs();
            ex3._ErrorCode = ex2.a();
            ex3._Description = ex2.Message;
            onError(this, ex3);
          }
          obj.ReportError(ex2);
        }
      }
    }

    /// <summary>
    /// Carries a direction code and the traced protocol line, passed through unchanged.
    /// </summary>
    void ipm80hg.b(int direction, string message) {
      
      if (onPITrail != null) {
        SnntpPITrailEventArgs e = new SnntpPITrailEventArgs();
        e._Direction = direction;
        e._Message = message;
      
        try {
          // Marshaling follows the same BeginInvoke and polling pattern as the other dispatchers.
          if (invoker != null && invoker.InvokeRequired) { 
            lock (this) {
              IAsyncResult ar = invoker.BeginInvoke(onPITrail, new object[] {this, e});
              while (!ar.IsCompleted)
              {
                ipm80gg.a(this, 10);
              }
              invoker.EndInvoke(ar);
            }
          } else
            onPITrail(this, e);
        } catch (Exception ex) {
          CoreException ex2 = new CoreException(ex, -1, "External application error: " + ex.Message);
          if (onError != null) {
            SnntpErrorEventArgs ex3 = new SnntpErrorEventArgs();
            ex3._ErrorCode = ex2.a();
            ex3._Description = ex2.Message;
            onError(this, ex3);
          }
          obj.ReportError(ex2);
        }
      }
    }

    /// <summary>
    /// Start-of-transfer notice. Its only payload is the direction code.
    /// </summary>
    void ipm80hg.a(int direction) {
      
      if (onStartTransfer != null) {
        SnntpStartTransferEventArgs e = new SnntpStartTransferEventArgs();
        e._Direction = direction;
      
        try {
          // Same marshaling rule as above.
          if (invoker != null && invoker.InvokeRequired) { 
            lock (this) {
              IAsyncResult ar = invoker.BeginInvoke(onStartTransfer, new object[] {this, e});
              while (!ar.IsCompleted)
              {
                ipm80gg.a(this, 10);
              }
              invoker.EndInvoke(ar);
            }
          } else
            onStartTransfer(this, e);
        } catch (Exception ex) {
          CoreException ex2 = new CoreException(ex, -1, "External application error: " + ex.Message);
          if (onError != null) {
            SnntpErrorEventArgs ex3 = new SnntpErrorEventArgs();
            ex3._ErrorCode = ex2.a();
            ex3._Description = ex2.Message;
            onError(this, ex3);
          }
          obj.ReportError(ex2);
        }
      }
    }

    /// <summary>
    /// The byte array is assigned to TextB as received here, together with progress counters and
    /// the end-of-line flag.
    /// </summary>
    void ipm80hg.a(int direction, long bytesTransferred, int percentDone, byte[] text, bool EOL) {
      
      if (onTransfer != null) {
        SnntpTransferEventArgs e = new SnntpTransferEventArgs();
        e._Direction = direction;
        e._BytesTransferred = bytesTransferred;
        e._PercentDone = percentDone;
        e._TextB = text;
        e._EOL = EOL;
      
        try {
          // Same marshaling and error routing as the other dispatchers.
          if (invoker != null && invoker.InvokeRequired) { 
            lock (this) {
              IAsyncResult ar = invoker.BeginInvoke(onTransfer, new object[] {this, e});
              while (!ar.IsCompleted)
              {
                ipm80gg.a(this, 10);
              }
              invoker.EndInvoke(ar);
            }
          } else
            onTransfer(this, e);
        } catch (Exception ex) {
          CoreException ex2 = new CoreException(ex, -1, "External application error: " + ex.Message);
          if (onError != null) {
            SnntpErrorEventArgs ex3 = new SnntpErrorEventArgs();
            ex3._ErrorCode = ex2.a();
            ex3._Description = ex2.Message;
            onError(this, ex3);
          }
          obj.ReportError(ex2);
        }
      }
    }

    /// <summary>
    /// End-of-transfer notice, carrying only the direction code.
    /// </summary>
    void ipm80hg.b(int direction) {
      
      if (onEndTransfer != null) {
        SnntpEndTransferEventArgs e = new SnntpEndTransferEventArgs();
        e._Direction = direction;
      
        try {
          // Same marshaling rule as above.
          if (invoker != null && invoker.InvokeRequired) { 
            lock (this) {
              IAsyncResult ar = invoker.BeginInvoke(onEndTransfer, new object[] {this, e});
              while (!ar.IsCompleted)
              {
                ipm80gg.a(this, 10);
              }
              invoker.EndInvoke(ar);
            }
          } else
            onEndTransfer(this, e);
        } catch (Exception ex) {
          CoreException ex2 = new CoreException(ex, -1, "External application error: " + ex.Message);
          if (onError != null) {
            SnntpErrorEventArgs ex3 = new SnntpErrorEventArgs();
            ex3._ErrorCode = ex2.a();
            ex3._Description = ex2.Message;
            onError(this, ex3);
          }
          obj.ReportError(ex2);
        }
      }
    }
    
    /// <summary>
    ///   Collection of articles collected through GroupOverview or GroupSearch.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.Description("Collection of articles collected through GroupOverview or GroupSearch.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    [System.ComponentModel.Category("SNNTP")]
    public ArticleInfoList ArticleList {
      // Each read builds a new ArticleInfoList over obj.getArticleList() with the flag true.
      // RecipientCerts passes false.
      get {
        return new ArticleInfoList(obj.getArticleList(), true);
      }
    }

    
    /// <summary>
    ///   The current selected certificate.
    /// </summary>
    [System.ComponentModel.Editor(typeof(CertificateUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.Description("The current selected certificate.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [System.ComponentModel.Category("SNNTP")]
    public Certificate Certificate {
      get {
        // Returns null when the core has no certificate, otherwise a new Certificate wrapper
        // around the core object on each read.
        ipm80d2 entryObj = obj.getCertificate();
        return entryObj == null ? null : new Certificate(entryObj);
      }

      set {
        try {
          // A null value is passed to the core as null. Otherwise the core receives
          // value.Unwrap().
          obj.setCertificate(value == null ? null : value.Unwrap());
        } catch(CoreException e) {
          throw new IPWorksSMIMESnntpException(e);
        }
      }
    }

    /// <summary>
    /// The designer finds ShouldSerialize&lt;Name&gt; methods by reflection. The certificate is
    /// persisted only when one is set.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    private bool ShouldSerializeCertificate() {
      return (this.Certificate != null);
    }
    
    /// <summary>
    ///   A set of properties related to firewall access.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.Description("A set of properties related to firewall access.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [System.ComponentModel.Category("SNNTP")]
    public Firewall Firewall {
      // Same wrap-or-null pattern as Certificate, using the core's firewall object.
      get {
        ipm80a9 entryObj = obj.getFirewall();
        return entryObj == null ? null : new Firewall(entryObj);
      }

      set {
        try {
          // A null value clears the setting in the core. Otherwise the core receives
          // value.Unwrap().
          obj.setFirewall(value == null ? null : value.Unwrap());
        } catch(CoreException e) {
          throw new IPWorksSMIMESnntpException(e);
        }
      }
    }

    /// <summary>
    /// The Firewall settings are persisted only when the core returns a non-null object.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    private bool ShouldSerializeFirewall() {
      return (this.Firewall != null);
    }
    
    /// <summary>
    ///   Collection of newsgroups listed by ListGroups or ListNewGroups.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.Description("Collection of newsgroups listed by ListGroups or ListNewGroups.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    [System.ComponentModel.Category("SNNTP")]
    public GroupInfoList GroupList {
      // A new GroupInfoList wrapper is built on each read, with the flag true.
      get {
        return new GroupInfoList(obj.getGroupList(), true);
      }
    }

    
    /// <summary>
    ///   A collection of headers returned from the last article retrieval.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.Description("A collection of headers returned from the last article retrieval.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    [System.ComponentModel.Category("SNNTP")]
    public HeaderList ParsedHeaders {
      // A new HeaderList wrapper over the core's parsed headers is built on each read.
      get {
        return new HeaderList(obj.getParsedHeaders(), true);
      }
    }

    
    /// <summary>
    ///   The collection of recipient certificates of the message.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.Description("The collection of recipient certificates of the message.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [System.ComponentModel.Category("SNNTP")]
    public CertificateList RecipientCerts {
      // Unlike the other list properties, this wrapper is built with the flag false.
      get {
        return new CertificateList(obj.getRecipientCerts(), false);
      }
    }

    
    /// <summary>
    ///   Contains the certificate of the message signer.
    /// </summary>
    [System.ComponentModel.Editor(typeof(CertificateUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.Description("Contains the certificate of the message signer.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [System.ComponentModel.Category("SNNTP")]
    public Certificate SignerCert {
      // Same wrap-or-null pattern as Certificate, using the core's signer certificate.
      get {
        ipm80d2 entryObj = obj.getSignerCert();
        return entryObj == null ? null : new Certificate(entryObj);
      }

      set {
        try {
          obj.setSignerCert(value == null ? null : value.Unwrap());
        } catch(CoreException e) {
          throw new IPWorksSMIMESnntpException(e);
        }
      }
    }

    /// <summary>
    /// The signer certificate is persisted only when one is present.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    private bool ShouldSerializeSignerCert() {
      return (SignerCert != null);
    }
    
    /// <summary>
    ///   The estimated number of articles in CurrentGroup.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.Description("The estimated number of articles in CurrentGroup.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [System.ComponentModel.Category("SNNTP")]
    [System.ComponentModel.ReadOnly(true), DefaultValue(0)]
    public int ArticleCount {
      // Read-only value from the core, with no local caching. The same holds for the other
      // ReadOnly properties.
      get {
        return obj.getArticleCount();
      }
    }

    
    /// <summary>
    ///   The date of the current article.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.Description("The date of the current article.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [System.ComponentModel.Category("SNNTP")]
    [System.ComponentModel.ReadOnly(true), DefaultValue("")]
    public string ArticleDate {
      // The article date is read from the core on every access.
      get {
        return obj.getArticleDate();
      }
    }

    
    /// <summary>
    ///   The email address of the author (for posting articles).
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.Description("The email address of the author (for posting articles).")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [System.ComponentModel.Category("SNNTP")]
    [DefaultValue("")]
    public string ArticleFrom {
      // Settable properties follow this pattern: the getter reads the core, and the setter
      // converts CoreException to IPWorksSMIMESnntpException while letting other exceptions pass
      // unchanged.
      get {
        return obj.getArticleFrom();
      }

      set {
        try {
          obj.setArticleFrom(value);
        }
        catch(CoreException e) {
          throw new IPWorksSMIMESnntpException(e);
        }
      }
    }

    
    /// <summary>
    ///   The full headers of the article as retrieved from the server.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.Description("The full headers of the article as retrieved from the server.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [System.ComponentModel.Category("SNNTP")]
    [System.ComponentModel.ReadOnly(true), DefaultValue("")]
    public string ArticleHeaders {
      // The full header text is read from the core on every access.
      get {
        return obj.getArticleHeaders();
      }
    }

    
    /// <summary>
    ///   The message identifier of the current article.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.Description("The message identifier of the current article.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [System.ComponentModel.Category("SNNTP")]
    [System.ComponentModel.ReadOnly(true), DefaultValue("")]
    public string ArticleId {
      get {
        // The article identifier is read from the core on every access.
        return obj.getArticleId();
      }
    }

    
    /// <summary>
    ///   Articles to which the posted article follows up.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.Description("Articles to which the posted article follows up.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [System.ComponentModel.Category("SNNTP")]
    [DefaultValue("")]
    public string ArticleReferences {
      // The getter returns the core's current value.
      get {
        return obj.getArticleReferences();
      }

      set {
        try {
          obj.setArticleReferences(value);
        }
        catch(CoreException e) {
          throw new IPWorksSMIMESnntpException(e);
        }
      }
    }

    
    /// <summary>
    ///   The address to reply to (for posting articles).
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.Description("The address to reply to (for posting articles).")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [System.ComponentModel.Category("SNNTP")]
    [DefaultValue("")]
    public string ArticleReplyTo {
      // The getter returns the core's current value.
      get {
        return obj.getArticleReplyTo();
      }

      set {
        try {
          obj.setArticleReplyTo(value);
        }
        catch(CoreException e) {
          throw new IPWorksSMIMESnntpException(e);
        }
      }
    }

    
    /// <summary>
    ///   The article subject (for posted articles).
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.Description("The article subject (for posted articles).")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [System.ComponentModel.Category("SNNTP")]
    [DefaultValue("")]
    public string ArticleSubject {
      // The getter returns the core's current value.
      get {
        return obj.getArticleSubject();
      }

      set {
        try {
          obj.setArticleSubject(value);
        }
        catch(CoreException e) {
          throw new IPWorksSMIMESnntpException(e);
        }
      }
    }

    
    /// <summary>
    ///   The full text of the article (without the headers).
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.Description("The full text of the article (without the headers).")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [System.ComponentModel.Category("SNNTP")]
    [DefaultValue("")]
    public string ArticleText {
      // The getter returns the core's current value.
      get {
        return obj.getArticleText();
      }

      set {
        try {
          obj.setArticleText(value);
        }
        catch(CoreException e) {
          throw new IPWorksSMIMESnntpException(e);
        }
      }
    }

    
    /// <summary>
    ///   A file name which the contents of will be appended to the ArticleText when posting articles.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.Description("A file name which the contents of will be appended to the ArticleText when posting articles.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [System.ComponentModel.Category("SNNTP")]
    [DefaultValue("")]
    public string AttachedFile {
      // Only the name is stored here. The core decides when the file is read.
      get {
        return obj.getAttachedFile();
      }

      set {
        try {
          obj.setAttachedFile(value);
        }
        catch(CoreException e) {
          throw new IPWorksSMIMESnntpException(e);
        }
      }
    }

    
    /// <summary>
    ///   The date (format YYMMDD HHMMSS) to check for creation of new groups. If the group was created after the date specified, it is considered new.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.Description("The date (format YYMMDD HHMMSS) to check for creation of new groups. If the group was created after the date specified, it is considered new.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [System.ComponentModel.Category("SNNTP")]
    [DefaultValue("000101 000000")]
    public string CheckDate {
      // The DefaultValue "000101 000000" follows the YYMMDD HHMMSS layout given in the
      // description.
      get {
        return obj.getCheckDate();
      }

      set {
        try {
          obj.setCheckDate(value);
        }
        catch(CoreException e) {
          throw new IPWorksSMIMESnntpException(e);
        }
      }
    }

    
    /// <summary>
    ///   Used to send additional commands directly to the server.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.Description("Used to send additional commands directly to the server.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [System.ComponentModel.Category("SNNTP")]
    [DefaultValue("")]
    public string Command {
      // The getter always returns an empty string, so a sent command cannot be read back. The
      // setter passes the text straight to the core.
      get {
        return "";
      }

      set {
        try {
          obj.setCommand(value);
        }
        catch(CoreException e) {
          throw new IPWorksSMIMESnntpException(e);
        }
      }
    }

    
    /// <summary>
    ///   Shows whether the component is connected.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.Description("Shows whether the component is connected.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [System.ComponentModel.Category("SNNTP")]
    [DefaultValue(false)]
    public bool Connected {
      // Both directions go to the core, so setting the property can fail with a wrapped core
      // error.
      get {
        return obj.getConnected();
      }

      set {
        try {
          obj.setConnected(value);
        }
        catch(CoreException e) {
          throw new IPWorksSMIMESnntpException(e);
        }
      }
    }

    
    /// <summary>
    ///   The number or message identifier of the current article.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.Description("The number or message identifier of the current article.")]
    [System.ComponentModel.Category("SNNTP")]
    [DefaultValue("")]
    public string CurrentArticle {
      // The constructor seeds this with an empty string.
      get {
        return obj.getCurrentArticle();
      }

      set {
        try {
          obj.setCurrentArticle(value);
        }
        catch(CoreException e) {
          throw new IPWorksSMIMESnntpException(e);
        }
      }
    }

    
    /// <summary>
    ///   The name of the current group.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.Description("The name of the current group.")]
    [System.ComponentModel.Category("SNNTP")]
    [DefaultValue("")]
    public string CurrentGroup {
      // The constructor seeds this with an empty string.
      get {
        return obj.getCurrentGroup();
      }

      set {
        try {
          obj.setCurrentGroup(value);
        }
        catch(CoreException e) {
          throw new IPWorksSMIMESnntpException(e);
        }
      }
    }

    
    /// <summary>
    ///   Textual description of the encrypting algorithm.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.Description("Textual description of the encrypting algorithm.")]
    [System.ComponentModel.Category("SNNTP")]
    [DefaultValue("3DES")]
    public string EncryptingAlgorithm {
      // The constructor seeds "3DES", matching the DefaultValue.
      get {
        return obj.getEncryptingAlgorithm();
      }

      set {
        try {
          obj.setEncryptingAlgorithm(value);
        }
        catch(CoreException e) {
          throw new IPWorksSMIMESnntpException(e);
        }
      }
    }

    
    /// <summary>
    ///   The number of the first article in CurrentGroup.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.Description("The number of the first article in CurrentGroup.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [System.ComponentModel.Category("SNNTP")]
    [System.ComponentModel.ReadOnly(true), DefaultValue(0)]
    public int FirstArticle {
      // Read-only, taken from the core.
      get {
        return obj.getFirstArticle();
      }
    }

    
    /// <summary>
    ///   The current status of the component.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.Description("The current status of the component.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [System.ComponentModel.Category("SNNTP")]
    [System.ComponentModel.ReadOnly(true), DefaultValue(true)]
    public bool Idle {
      // DefaultValue true matches a component that is not busy with an operation.
      get {
        return obj.getIdle();
      }
    }

    
    /// <summary>
    ///   Specifies whether to include the signer's certificate with the signed message.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.Description("Specifies whether to include the signer's certificate with the signed message.")]
    [System.ComponentModel.Category("SNNTP")]
    [DefaultValue(true)]
    public bool IncludeCertificate {
      // The constructor seeds true, matching the DefaultValue.
      get {
        return obj.getIncludeCertificate();
      }

      set {
        try {
          obj.setIncludeCertificate(value);
        }
        catch(CoreException e) {
          throw new IPWorksSMIMESnntpException(e);
        }
      }
    }

    
    /// <summary>
    ///   Specifies whether to include the signer's certificate chain with the signed message.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.Description("Specifies whether to include the signer's certificate chain with the signed message.")]
    [System.ComponentModel.Category("SNNTP")]
    [DefaultValue(false)]
    public bool IncludeChain {
      // The constructor seeds false, matching the DefaultValue.
      get {
        return obj.getIncludeChain();
      }

      set {
        try {
          obj.setIncludeChain(value);
        }
        catch(CoreException e) {
          throw new IPWorksSMIMESnntpException(e);
        }
      }
    }

    
    /// <summary>
    ///   The number of the last article in CurrentGroup.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.Description("The number of the last article in CurrentGroup.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [System.ComponentModel.Category("SNNTP")]
    [System.ComponentModel.ReadOnly(true), DefaultValue(0)]
    public int LastArticle {
      // Read-only, taken from the core.
      get {
        return obj.getLastArticle();
      }
    }

    
    /// <summary>
    ///   The last reply from the server.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.Description("The last reply from the server.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [System.ComponentModel.Category("SNNTP")]
    [System.ComponentModel.ReadOnly(true), DefaultValue("")]
    public string LastReply {
      // Read-only, taken from the core.
      get {
        return obj.getLastReply();
      }
    }

    
    /// <summary>
    ///   The name of the local host or user-assigned IP interface through which connections are initiated or accepted.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.Description("The name of the local host or user-assigned IP interface through which connections are initiated or accepted.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [System.ComponentModel.Category("SNNTP")]
    [DefaultValue("")]
    public string LocalHost {
      // The value is forwarded to the core unchanged.
      get {
        return obj.getLocalHost();
      }

      set {
        try {
          obj.setLocalHost(value);
        }
        catch(CoreException e) {
          throw new IPWorksSMIMESnntpException(e);
        }
      }
    }

    
    /// <summary>
    ///   The maximum number of message lines aside from headers to retrieve.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.Description("The maximum number of message lines aside from headers to retrieve.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [System.ComponentModel.Category("SNNTP")]
    [DefaultValue(0)]
    public int MaxLines {
      // The value is forwarded to the core, and any range check happens there.
      get {
        return obj.getMaxLines();
      }

      set {
        try {
          obj.setMaxLines(value);
        }
        catch(CoreException e) {
          throw new IPWorksSMIMESnntpException(e);
        }
      }
    }

    
    /// <summary>
    ///   A comma separated list of newsgroups in which to post the article.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.Description("A comma separated list of newsgroups in which to post the article.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [System.ComponentModel.Category("SNNTP")]
    [DefaultValue("")]
    public string Newsgroups {
      // The comma-separated list is passed through unchanged.
      get {
        return obj.getNewsgroups();
      }

      set {
        try {
          obj.setNewsgroups(value);
        }
        catch(CoreException e) {
          throw new IPWorksSMIMESnntpException(e);
        }
      }
    }

    
    /// <summary>
    ///   The server port for NNTP (default 119).
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.Description("The server port for NNTP (default 119).")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [System.ComponentModel.Category("SNNTP")]
    [DefaultValue(119)]
    public int NewsPort {
      // The DefaultValue of 119 is declared here, but the constructor does not seed this property.
      get {
        return obj.getNewsPort();
      }

      set {
        try {
          obj.setNewsPort(value);
        }
        catch(CoreException e) {
          throw new IPWorksSMIMESnntpException(e);
        }
      }
    }

    
    /// <summary>
    ///   The name or address of a news server.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.Description("The name or address of a news server.")]
    [System.ComponentModel.Category("SNNTP")]
    [DefaultValue("")]
    public string NewsServer {
      get {
        // The constructor seeds this with an empty string.
        return obj.getNewsServer();
      }

      set {
        try {
          obj.setNewsServer(value);
        }
        catch(CoreException e) {
          throw new IPWorksSMIMESnntpException(e);
        }
      }
    }

    
    /// <summary>
    ///   The organization of the author (for posting articles).
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.Description("The organization of the author (for posting articles).")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [System.ComponentModel.Category("SNNTP")]
    [DefaultValue("")]
    public string Organization {
      get {
        // The value is passed to the core unchanged.
        return obj.getOrganization();
      }

      set {
        try {
          obj.setOrganization(value);
        }
        catch(CoreException e) {
          throw new IPWorksSMIMESnntpException(e);
        }
      }
    }

    
    /// <summary>
    ///   An RFC850 compliant string consisting of extra headers (for posting articles).
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.Description("An RFC850 compliant string consisting of extra headers (for posting articles).")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [System.ComponentModel.Category("SNNTP")]
    [DefaultValue("")]
    public string OtherHeaders {
      get {
        // The value is forwarded without parsing here.
        return obj.getOtherHeaders();
      }

      set {
        try {
          obj.setOtherHeaders(value);
        }
        catch(CoreException e) {
          throw new IPWorksSMIMESnntpException(e);
        }
      }
    }

    
    /// <summary>
    ///   A range for the GroupOverview method (first-last).
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.Description("A range for the GroupOverview method (first-last).")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [System.ComponentModel.Category("SNNTP")]
    [DefaultValue("-")]
    public string OverviewRange {
      // The DefaultValue "-" uses the first-last range form.
      get {
        return obj.getOverviewRange();
      }

      set {
        try {
          obj.setOverviewRange(value);
        }
        catch(CoreException e) {
          throw new IPWorksSMIMESnntpException(e);
        }
      }
    }

    
    /// <summary>
    ///   A logon password for the NewsServer.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.Description("A logon password for the NewsServer.")]
    [System.ComponentModel.Category("SNNTP")]
    [DefaultValue("")]
    public string Password {
      // The constructor seeds this with an empty string.
      get {
        return obj.getPassword();
      }

      set {
        try {
          obj.setPassword(value);
        }
        catch(CoreException e) {
          throw new IPWorksSMIMESnntpException(e);
        }
      }
    }

    
    /// <summary>
    ///   A header for the GroupSearch method.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.Description("A header for the GroupSearch method.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [System.ComponentModel.Category("SNNTP")]
    [DefaultValue("")]
    public string SearchHeader {
      // The value is forwarded to the core unchanged.
      get {
        return obj.getSearchHeader();
      }

      set {
        try {
          obj.setSearchHeader(value);
        }
        catch(CoreException e) {
          throw new IPWorksSMIMESnntpException(e);
        }
      }
    }

    
    /// <summary>
    ///   A search pattern for the GroupSearch method.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.Description("A search pattern for the GroupSearch method.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [System.ComponentModel.Category("SNNTP")]
    [DefaultValue("")]
    public string SearchPattern {
      // The value is forwarded to the core unchanged.
      get {
        return obj.getSearchPattern();
      }

      set {
        try {
          obj.setSearchPattern(value);
        }
        catch(CoreException e) {
          throw new IPWorksSMIMESnntpException(e);
        }
      }
    }

    
    /// <summary>
    ///   A range for the GroupSearch method (first-last).
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.Description("A range for the GroupSearch method (first-last).")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [System.ComponentModel.Category("SNNTP")]
    [DefaultValue("-")]
    public string SearchRange {
      // The DefaultValue "-" uses the same range form as OverviewRange.
      get {
        return obj.getSearchRange();
      }

      set {
        try {
          obj.setSearchRange(value);
        }
        catch(CoreException e) {
          throw new IPWorksSMIMESnntpException(e);
        }
      }
    }

    
    /// <summary>
    ///   Textual description of the signature hash algorithm.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.Description("Textual description of the signature hash algorithm.")]
    [System.ComponentModel.Category("SNNTP")]
    [DefaultValue("SHA1")]
    public string SigningAlgorithm {
      // The constructor seeds "SHA1", matching the DefaultValue.
      get {
        return obj.getSigningAlgorithm();
      }

      set {
        try {
          obj.setSigningAlgorithm(value);
        }
        catch(CoreException e) {
          throw new IPWorksSMIMESnntpException(e);
        }
      }
    }

    
    /// <summary>
    ///   A timeout for the component.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.Description("A timeout for the component.")]
    [System.ComponentModel.Category("SNNTP")]
    [DefaultValue(60)]
    public int Timeout {
      // The constructor seeds 60, matching the DefaultValue.
      get {
        return obj.getTimeout();
      }

      set {
        try {
          obj.setTimeout(value);
        }
        catch(CoreException e) {
          throw new IPWorksSMIMESnntpException(e);
        }
      }
    }

    
    /// <summary>
    ///   A user identifier to login as in the NewsServer.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.Description("A user identifier to login as in the NewsServer.")]
    [System.ComponentModel.Category("SNNTP")]
    [DefaultValue("")]
    public string User {
      // The constructor seeds this with an empty string.
      get {
        return obj.getUser();
      }

      set {
        try {
          obj.setUser(value);
        }
        catch(CoreException e) {
          throw new IPWorksSMIMESnntpException(e);
        }
      }
    }

    
    /// <summary>
    /// Every public method opens with this guard. It passes rtk as it stands at the first call, so
    /// a key assigned through RuntimeLicense after construction is the one checked.
    /// </summary>
    public void AddRecipientCert(byte[] certEncoded) {
      if (!rtk_pass) { 
        ipm80bn.a(25, typeof(Snntp), rtk);
        rtk_pass = true; 
      }

      try {
        // The encoded bytes go to the core unchanged.
        obj.AddRecipientCert(certEncoded);
      }
      catch(CoreException e) {
        throw new IPWorksSMIMESnntpException(e);
      }
    }

    /// <summary>
    /// Returns the core's result string. Core errors surface as IPWorksSMIMESnntpException.
    /// </summary>
    public string Config(string configurationString) {
      if (!rtk_pass) { 
        ipm80bn.a(25, typeof(Snntp), rtk);
        rtk_pass = true; 
      }

      try {
        return obj.Config(configurationString);
      }
      catch(CoreException e) {
        throw new IPWorksSMIMESnntpException(e);
      }
    }


    /// <summary>
    /// Runs the key guard, then forwards to the core.
    /// </summary>
    public void Connect() {
      if (!rtk_pass) { 
        ipm80bn.a(25, typeof(Snntp), rtk);
        rtk_pass = true; 
      }

      try {
        obj.Connect();
      }
      catch(CoreException e) {
        throw new IPWorksSMIMESnntpException(e);
      }
    }

    /// <summary>
    /// Runs the key guard, then forwards to the core.
    /// </summary>
    public void Decrypt() {
      if (!rtk_pass) { 
        ipm80bn.a(25, typeof(Snntp), rtk);
        rtk_pass = true; 
      }

      try {
        obj.Decrypt();
      }
      catch(CoreException e) {
        throw new IPWorksSMIMESnntpException(e);
      }
    }

    /// <summary>
    /// Runs the key guard, then forwards to the core.
    /// </summary>
    public void DecryptAndVerifySignature() {
      if (!rtk_pass) { 
        ipm80bn.a(25, typeof(Snntp), rtk);
        rtk_pass = true; 
      }

      try {
        obj.DecryptAndVerifySignature();
      }
      catch(CoreException e) {
        throw new IPWorksSMIMESnntpException(e);
      }
    }

    /// <summary>
    /// The key guard runs here too, so the check can happen on a first call to Disconnect.
    /// </summary>
    public void Disconnect() {
      if (!rtk_pass) { 
        ipm80bn.a(25, typeof(Snntp), rtk);
        rtk_pass = true; 
      }

      try {
        obj.Disconnect();
      }
      catch(CoreException e) {
        throw new IPWorksSMIMESnntpException(e);
      }
    }

    /// <summary>
    /// Runs the key guard, then forwards to the core.
    /// </summary>
    public void DoEvents() {
      if (!rtk_pass) { 
        ipm80bn.a(25, typeof(Snntp), rtk);
        rtk_pass = true; 
      }

      try {
        obj.DoEvents();
      }
      catch(CoreException e) {
        throw new IPWorksSMIMESnntpException(e);
      }
    }

    /// <summary>
    /// Runs the key guard, then forwards to the core.
    /// </summary>
    public void Encrypt() {
      if (!rtk_pass) { 
        ipm80bn.a(25, typeof(Snntp), rtk);
        rtk_pass = true; 
      }

      try {
        obj.Encrypt();
      }
      catch(CoreException e) {
        throw new IPWorksSMIMESnntpException(e);
      }
    }

    /// <summary>
    /// Runs the key guard, then forwards to the core.
    /// </summary>
    public void FetchArticle() {
      if (!rtk_pass) { 
        ipm80bn.a(25, typeof(Snntp), rtk);
        rtk_pass = true; 
      }

      try {
        obj.FetchArticle();
      }
      catch(CoreException e) {
        throw new IPWorksSMIMESnntpException(e);
      }
    }

    /// <summary>
    /// Runs the key guard, then forwards to the core.
    /// </summary>
    public void FetchArticleBody() {
      if (!rtk_pass) { 
        ipm80bn.a(25, typeof(Snntp), rtk);
        rtk_pass = true; 
      }

      try {
        obj.FetchArticleBody();
      }
      catch(CoreException e) {
        throw new IPWorksSMIMESnntpException(e);
      }
    }

    /// <summary>
    /// Runs the key guard, then forwards to the core.
    /// </summary>
    public void FetchArticleHeaders() {
      if (!rtk_pass) { 
        ipm80bn.a(25, typeof(Snntp), rtk);
        rtk_pass = true; 
      }

      try {
        obj.FetchArticleHeaders();
      }
      catch(CoreException e) {
        throw new IPWorksSMIMESnntpException(e);
      }
    }

    /// <summary>
    /// Runs the key guard, then forwards to the core.
    /// </summary>
    public void GroupOverview() {
      if (!rtk_pass) { 
        ipm80bn.a(25, typeof(Snntp), rtk);
        rtk_pass = true; 
      }

      try {
        obj.GroupOverview();
      }
      catch(CoreException e) {
        throw new IPWorksSMIMESnntpException(e);
      }
    }

    /// <summary>
    /// Runs the key guard, then forwards to the core.
    /// </summary>
    public void GroupSearch() {
      if (!rtk_pass) { 
        ipm80bn.a(25, typeof(Snntp), rtk);
        rtk_pass = true; 
      }

      try {
        obj.GroupSearch();
      }
      catch(CoreException e) {
        throw new IPWorksSMIMESnntpException(e);
      }
    }

    /// <summary>
    /// Runs the key guard, then forwards to the core.
    /// </summary>
    public void Interrupt() {
      if (!rtk_pass) { 
        ipm80bn.a(25, typeof(Snntp), rtk);
        rtk_pass = true; 
      }

      try {
        obj.Interrupt();
      }
      catch(CoreException e) {
        throw new IPWorksSMIMESnntpException(e);
      }
    }

    /// <summary>
    /// Runs the key guard, then forwards to the core.
    /// </summary>
    public void ListGroups() {
      if (!rtk_pass) { 
        ipm80bn.a(25, typeof(Snntp), rtk);
        rtk_pass = true; 
      }

      try {
        obj.ListGroups();
      }
      catch(CoreException e) {
        throw new IPWorksSMIMESnntpException(e);
      }
    }

    /// <summary>
    /// Runs the key guard, then forwards to the core.
    /// </summary>
    public void ListNewGroups() {
      if (!rtk_pass) { 
        ipm80bn.a(25, typeof(Snntp), rtk);
        rtk_pass = true; 
      }

      try {
        obj.ListNewGroups();
      }
      catch(CoreException e) {
        throw new IPWorksSMIMESnntpException(e);
      }
    }

    /// <summary>
    /// Returns the core's result for the given text, with the same error conversion.
    /// </summary>
    public string LocalizeDate(string dateTime) {
      if (!rtk_pass) { 
        ipm80bn.a(25, typeof(Snntp), rtk);
        rtk_pass = true; 
      }

      try {
        return obj.LocalizeDate(dateTime);
      }
      catch(CoreException e) {
        throw new IPWorksSMIMESnntpException(e);
      }
    }

    /// <summary>
    /// Runs the key guard, then forwards to the core.
    /// </summary>
    public void PostArticle() {
      if (!rtk_pass) { 
        ipm80bn.a(25, typeof(Snntp), rtk);
        rtk_pass = true; 
      }

      try {
        obj.PostArticle();
      }
      catch(CoreException e) {
        throw new IPWorksSMIMESnntpException(e);
      }
    }

    /// <summary>
    /// Runs the key guard, then forwards to the core.
    /// </summary>
    public void ResetHeaders() {
      if (!rtk_pass) { 
        ipm80bn.a(25, typeof(Snntp), rtk);
        rtk_pass = true; 
      }

      try {
        obj.ResetHeaders();
      }
      catch(CoreException e) {
        throw new IPWorksSMIMESnntpException(e);
      }
    }

    /// <summary>
    /// The Stream is passed through nsoftware.core.j2cs.ipm80g.a before the core receives it.
    /// </summary>
    public void SetArticleStream(System.IO.Stream articleStream) {
      if (!rtk_pass) { 
        ipm80bn.a(25, typeof(Snntp), rtk);
        rtk_pass = true; 
      }

      try {
        obj.SetArticleStream(nsoftware.core.j2cs.ipm80g.a(articleStream));
      }
      catch(CoreException e) {
        throw new IPWorksSMIMESnntpException(e);
      }
    }

    /// <summary>
    /// Runs the key guard, then forwards to the core.
    /// </summary>
    public void Sign() {
      if (!rtk_pass) { 
        ipm80bn.a(25, typeof(Snntp), rtk);
        rtk_pass = true; 
      }

      try {
        obj.Sign();
      }
      catch(CoreException e) {
        throw new IPWorksSMIMESnntpException(e);
      }
    }

    /// <summary>
    /// Runs the key guard, then forwards to the core.
    /// </summary>
    public void SignAndEncrypt() {
      if (!rtk_pass) { 
        ipm80bn.a(25, typeof(Snntp), rtk);
        rtk_pass = true; 
      }

      try {
        obj.SignAndEncrypt();
      }
      catch(CoreException e) {
        throw new IPWorksSMIMESnntpException(e);
      }
    }

    /// <summary>
    /// Runs the key guard, then forwards to the core.
    /// </summary>
    public void VerifySignature() {
      if (!rtk_pass) { 
        ipm80bn.a(25, typeof(Snntp), rtk);
        rtk_pass = true; 
      }

      try {
        obj.VerifySignature();
      }
      catch(CoreException e) {
        throw new IPWorksSMIMESnntpException(e);
      }
    }

    /// <summary>
    /// Static, so every instance hands LockContext and UnlockContext the same key, as
    /// LicenseManager requires.
    /// </summary>
    private static readonly object licenseManagerLock = new object();

    // delegates

    public delegate void OnConnectionStatusHandler(object sender, SnntpConnectionStatusEventArgs e);

    /// <summary>
    /// All dispatchers invoke these delegates with this component as sender and a freshly built
    /// args object.
    /// </summary>
    public delegate void OnEndTransferHandler(object sender, SnntpEndTransferEventArgs e);

    public delegate void OnErrorHandler(object sender, SnntpErrorEventArgs e);

    public delegate void OnGroupListHandler(object sender, SnntpGroupListEventArgs e);

    public delegate void OnGroupOverviewHandler(object sender, SnntpGroupOverviewEventArgs e);

    public delegate void OnGroupSearchHandler(object sender, SnntpGroupSearchEventArgs e);

    public delegate void OnHeaderHandler(object sender, SnntpHeaderEventArgs e);

    public delegate void OnPITrailHandler(object sender, SnntpPITrailEventArgs e);

    public delegate void OnStartTransferHandler(object sender, SnntpStartTransferEventArgs e);

    public delegate void OnTransferHandler(object sender, SnntpTransferEventArgs e);

    /// <summary>
    ///   If set to a valid Control, all event calls are synchronized through it.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.Description("If set to a valid Control, all event calls are synchronized through it.")]
    [DefaultValue(null)]
    public System.Windows.Forms.Control InvokeThrough {
      // Assigning null turns marshaling off, and handlers then run on whatever thread the core
      // raises them from.
      get { return this.invoker; }
      set { this.invoker = value; }
    }
    /// <summary>
    /// Read by every dispatcher on each event, so a change takes effect on the next event.
    /// </summary>
    private System.Windows.Forms.Control invoker = null;

    /// <summary>
    ///   Gets or sets an object that can be used to synchronize access to this component.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.Description("Gets or sets an object that can be used to synchronize access to this component.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public object SyncRoot {
      // Both accessors go straight to the core's sync object, with no local copy.
      get { return obj.getSyncObject(); }
      set { obj.setSyncObject(value); }
    }

  }

}
