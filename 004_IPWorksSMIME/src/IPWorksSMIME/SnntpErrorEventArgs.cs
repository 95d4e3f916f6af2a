using nsoftware.core;

namespace nsoftware.IPWorksSMIME {
  using System;
  
  /// <summary>
  ///   The arguments for the Error event of Snntp.
  /// </summary>
  public class SnntpErrorEventArgs : System.EventArgs {

    internal int _ErrorCode;
    internal string _Description;
    
    
    public int ErrorCode { 
      get { return _ErrorCode; }
    }
    
    public string Description { 
      get { return _Description; }
    }
    
    /// <summary>
    /// Fields default to 0 and null until this assembly assigns them after construction.
    /// </summary>
    internal SnntpErrorEventArgs() {
    }
  }
  
}
