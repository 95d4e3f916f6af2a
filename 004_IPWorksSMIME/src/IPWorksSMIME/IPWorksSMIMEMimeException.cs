/*
 * Defines the exception type for Mime errors, a subclass of IPWorksSMIMEException whose
 * constructors all forward to the base class and add no state of their own.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace nsoftware.IPWorksSMIME {
  /// <summary>
  ///  The exception that is thrown when an IPWorksSMIME error occurs.
  /// </summary>
  [Serializable]
  public class IPWorksSMIMEMimeException : IPWorksSMIMEException {
    
    public IPWorksSMIMEMimeException() {}

    public IPWorksSMIMEMimeException(string msg) : base(msg) {}

    public IPWorksSMIMEMimeException(string msg, Exception e) : base(msg, e) {}

    /// <summary>
    /// Serialization constructor, needed so this [Serializable] type can be rebuilt on
    /// deserialization.
    /// </summary>
    protected IPWorksSMIMEMimeException(SerializationInfo info, StreamingContext context) 
      : base(info, context) {}

    [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
    public override void GetObjectData(SerializationInfo info, StreamingContext context) {
      base.GetObjectData(info, context);
    }
    /// <summary>
    /// Internal, so only library code can wrap its core exception type.
    /// </summary>
    internal IPWorksSMIMEMimeException(nsoftware.core.ipm80o e) : base(e) {}
  }
}
