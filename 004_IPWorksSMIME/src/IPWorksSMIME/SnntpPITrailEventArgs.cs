using nsoftware.core;

namespace nsoftware.IPWorksSMIME {
  using System;
  
  /// <summary>
  ///   The arguments for the PITrail event of Snntp.
  /// </summary>
  public class SnntpPITrailEventArgs : System.EventArgs {

    internal int _Direction;
    internal string _Message;
    
    
    public int Direction { 
      get { return _Direction; }
    }
    
    public string Message { 
      get { return _Message; }
    }
    
    /// <summary>
    /// This assembly sets Direction and Message after the internal constructor runs, and handlers
    /// only read them.
    /// </summary>
    internal SnntpPITrailEventArgs() {
    }
  }
  
}
