using System;
using System.Runtime.Serialization;

namespace nsoftware.IPWorksSMIME {
  /// <summary>
  ///  The exception that is thrown when a Ssmtp error occurs.
  /// </summary>
  [Serializable]
  public class IPWorksSMIMESsmtpException : IPWorksSMIMEException {

    public IPWorksSMIMESsmtpException() {}

    public IPWorksSMIMESsmtpException(string msg) : base(msg) {}

    public IPWorksSMIMESsmtpException(string msg, Exception e) : base(msg, e) {}

    /// <summary>
    /// Code is restored by the base serialization constructor, so no GetObjectData override is
    /// needed here.
    /// </summary>
    protected IPWorksSMIMESsmtpException(SerializationInfo info, StreamingContext context) : base(info, context) {}

    internal IPWorksSMIMESsmtpException(nsoftware.core.ipm80o e) : base(e) {}
  }
}
