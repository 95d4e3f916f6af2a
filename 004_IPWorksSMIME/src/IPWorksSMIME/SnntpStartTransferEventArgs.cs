using nsoftware.core;

namespace nsoftware.IPWorksSMIME {
  using System;
  
  /// <summary>
  ///   The arguments for the StartTransfer event of Snntp.
  /// </summary>
  public class SnntpStartTransferEventArgs : System.EventArgs {

    internal int _Direction;
    
    
    public int Direction { 
      get { return _Direction; }
    }
    
    /// <summary>
    /// Only this assembly creates this, and Direction reads 0 until it is assigned.
    /// </summary>
    internal SnntpStartTransferEventArgs() {
    }
  }
  
}
