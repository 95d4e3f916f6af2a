/*
 * Read-only payload for OnConnectionStatus. Snntp's dispatcher fills the internal fields before
 * raising the event.
 */
using nsoftware.core;

namespace nsoftware.IPWorksSMIME {
  using System;
  
  /// <summary>
  ///   The arguments for the ConnectionStatus event of Snntp.
  /// </summary>
  public class SnntpConnectionStatusEventArgs : System.EventArgs {

    internal string _ConnectionEvent;
    internal int _StatusCode;
    internal string _Description;
    
    
    public string ConnectionEvent { 
      get { return _ConnectionEvent; }
    }
    
    public int StatusCode { 
      get { return _StatusCode; }
    }
    
    public string Description { 
      get { return _Description; }
    }
    
    internal SnntpConnectionStatusEventArgs() {
    }
  }
  
}
