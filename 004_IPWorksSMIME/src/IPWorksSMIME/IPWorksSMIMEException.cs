using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using nsoftware.core;

namespace nsoftware.IPWorksSMIME {
  /// <summary>
  ///  The exception that is thrown when an IPWorksSMIME error occurs.
  /// </summary>
  [Serializable]
  public class IPWorksSMIMEException : Exception {
    /// <summary>
    /// Stays 0 unless given by the code or ipm80o constructor, or restored by deserialization.
    /// </summary>
    private int code = 0;

    public IPWorksSMIMEException() {}

    public IPWorksSMIMEException(string msg) : base(msg) {}

    public IPWorksSMIMEException(string msg, Exception e) : base(msg, e) {}

    public IPWorksSMIMEException(int code, string msg) : base(msg) { this.code = code; }

    protected IPWorksSMIMEException(SerializationInfo info, StreamingContext context) : base(info, context) {
      // GetInt32 throws if "Code" is absent, so this key must match the one written in
      // GetObjectData.
      code = info.GetInt32("Code");
    }

    internal IPWorksSMIMEException(ipm80o e) : base(e.b(), e.InnerException) { code = e.a(); }

    /// <summary>The error code.</summary>
    public int Code { get { return code; } }

    [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
    public override void GetObjectData(SerializationInfo info, StreamingContext context) {
      base.GetObjectData(info, context);
      info.AddValue("Code", code);
    }
  }
}
