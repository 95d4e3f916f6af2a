using System;
using System.Runtime.Serialization;

namespace nsoftware.IPWorksSMIME {
  /// <summary>
  ///  The exception that is thrown when a Simap error occurs.
  /// </summary>
  [Serializable]
  public class IPWorksSMIMESimapException : IPWorksSMIMEException {

    public IPWorksSMIMESimapException() {}

    public IPWorksSMIMESimapException(string msg) : base(msg) {}

    public IPWorksSMIMESimapException(string msg, Exception e) : base(msg, e) {}

    /// <summary>
    /// Code is restored by the base serialization constructor, so no GetObjectData override is
    /// needed here.
    /// </summary>
    protected IPWorksSMIMESimapException(SerializationInfo info, StreamingContext context) : base(info, context) {}

    internal IPWorksSMIMESimapException(nsoftware.core.ipm80o e) : base(e) {}
  }
}
