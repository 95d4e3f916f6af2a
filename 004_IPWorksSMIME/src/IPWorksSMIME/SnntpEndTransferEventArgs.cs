using nsoftware.core;

namespace nsoftware.IPWorksSMIME {
  using System;
  
  /// <summary>
  ///   The arguments for the EndTransfer event of Snntp.
  /// </summary>
  public class SnntpEndTransferEventArgs : System.EventArgs {

    internal int _Direction;
    
    
    public int Direction { 
      get { return _Direction; }
    }
    
    /// <summary>
    /// Only this assembly constructs this, and Direction reads 0 until internal code assigns it.
    /// </summary>
    internal SnntpEndTransferEventArgs() {
    }
  }
  
}
