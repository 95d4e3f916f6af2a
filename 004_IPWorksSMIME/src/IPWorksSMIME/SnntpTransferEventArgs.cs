/*
 * Read-only payload for OnTransfer. It carries direction, running byte count, percentage, the text
 * chunk and an end-of-line flag for one transfer step.
 */
using nsoftware.core;

namespace nsoftware.IPWorksSMIME {
  using System;
  
  /// <summary>
  ///   The arguments for the Transfer event of Snntp.
  /// </summary>
  public class SnntpTransferEventArgs : System.EventArgs {

    internal int _Direction;
    internal long _BytesTransferred;
    internal int _PercentDone;
    /// <summary>
    /// Holds the array reference exactly as the dispatcher assigned it.
    /// </summary>
    internal byte[] _TextB;
    internal bool _EOL;
    
    
    public int Direction { 
      get { return _Direction; }
    }
    
    public long BytesTransferred { 
      get { return _BytesTransferred; }
    }
    
    public int PercentDone { 
      get { return _PercentDone; }
    }
    
    public byte[] TextB { 
      get { return _TextB; }
    }
    
    public bool EOL { 
      get { return _EOL; }
    }
    
    internal SnntpTransferEventArgs() {
    }
  }
  
}
