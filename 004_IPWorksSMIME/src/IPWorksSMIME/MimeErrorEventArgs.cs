namespace nsoftware.IPWorksSMIME {
  using System;

  public class MimeErrorEventArgs : EventArgs {
    /// <summary>
    /// Stays 0 until the component fills it before raising the event.
    /// </summary>
    internal int _ErrorCode = 0;
  /// <summary>
  ///   The code associated with this error.
  /// </summary>              
  public int ErrorCode {
    get {
      return _ErrorCode;
    } 
  }
    /// <summary>
    /// null until set by the component.
    /// </summary>
    internal string _Description = null;
  /// <summary>
  ///   A description of the error.
  /// </summary>              
  public string Description {
    get {
      return _Description;
    } 
  }

  }
}
