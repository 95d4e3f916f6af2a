using System;
using System.Runtime.Serialization;

namespace nsoftware.IPWorksSMIME {
  /// <summary>
  ///  The exception that is thrown when a Shtmlmailer error occurs.
  /// </summary>
  [Serializable]
  public class IPWorksSMIMEShtmlmailerException : IPWorksSMIMEException {

    public IPWorksSMIMEShtmlmailerException() {}

    public IPWorksSMIMEShtmlmailerException(string msg) : base(msg) {}

    public IPWorksSMIMEShtmlmailerException(string msg, Exception e) : base(msg, e) {}

    /// <summary>
    /// The base serialization constructor restores Code, so this class needs no GetObjectData
    /// override of its own.
    /// </summary>
    protected IPWorksSMIMEShtmlmailerException(SerializationInfo info, StreamingContext context) : base(info, context) {}

    internal IPWorksSMIMEShtmlmailerException(nsoftware.core.ipm80o e) : base(e) {}
  }
}
