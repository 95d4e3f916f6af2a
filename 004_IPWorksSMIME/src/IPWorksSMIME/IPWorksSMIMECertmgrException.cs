using System;
using System.Runtime.Serialization;

namespace nsoftware.IPWorksSMIME {
  /// <summary>
  ///  The exception that is thrown when a Certmgr error occurs.
  /// </summary>
  [Serializable]
  public class IPWorksSMIMECertmgrException : IPWorksSMIMEException {

    public IPWorksSMIMECertmgrException() {}

    public IPWorksSMIMECertmgrException(string msg) : base(msg) {}

    public IPWorksSMIMECertmgrException(string msg, Exception e) : base(msg, e) {}

    /// <summary>
    /// Code is restored by the base serialization constructor, so no GetObjectData override is
    /// needed here.
    /// </summary>
    protected IPWorksSMIMECertmgrException(SerializationInfo info, StreamingContext context) : base(info, context) {}

    internal IPWorksSMIMECertmgrException(nsoftware.core.ipm80o e) : base(e) {}
  }
}
