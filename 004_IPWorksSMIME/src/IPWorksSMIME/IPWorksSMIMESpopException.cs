using System;
using System.Runtime.Serialization;

namespace nsoftware.IPWorksSMIME {
  /// <summary>
  ///  The exception that is thrown when a Spop error occurs.
  /// </summary>
  [Serializable]
  public class IPWorksSMIMESpopException : IPWorksSMIMEException {

    public IPWorksSMIMESpopException() {}

    public IPWorksSMIMESpopException(string msg) : base(msg) {}

    public IPWorksSMIMESpopException(string msg, Exception e) : base(msg, e) {}

    /// <summary>
    /// Code is restored by the base serialization constructor, so no GetObjectData override is
    /// needed here.
    /// </summary>
    protected IPWorksSMIMESpopException(SerializationInfo info, StreamingContext context) : base(info, context) {}

    internal IPWorksSMIMESpopException(nsoftware.core.ipm80o e) : base(e) {}
  }
}
