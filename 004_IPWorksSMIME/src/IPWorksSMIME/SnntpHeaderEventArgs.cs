using nsoftware.core;

namespace nsoftware.IPWorksSMIME {
  using System;
  
  /// <summary>
  ///   The arguments for the Header event of Snntp.
  /// </summary>
  public class SnntpHeaderEventArgs : System.EventArgs {

    internal string _Field;
    internal string _Value;
    
    
    public string Field { 
      get { return _Field; }
    }
    
    public string Value { 
      get { return _Value; }
    }
    
    /// <summary>
    /// Field and Value are read-only to handlers, and only this assembly constructs and fills them.
    /// </summary>
    internal SnntpHeaderEventArgs() {
    }
  }
  
}
