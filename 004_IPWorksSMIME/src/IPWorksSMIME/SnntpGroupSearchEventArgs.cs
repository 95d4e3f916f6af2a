using nsoftware.core;

namespace nsoftware.IPWorksSMIME {
  using System;
  
  /// <summary>
  ///   The arguments for the GroupSearch event of Snntp.
  /// </summary>
  public class SnntpGroupSearchEventArgs : System.EventArgs {

    internal int _ArticleNumber;
    internal string _Header;
    
    
    public int ArticleNumber { 
      get { return _ArticleNumber; }
    }
    
    public string Header { 
      get { return _Header; }
    }
    
    /// <summary>
    /// The constructor is internal, so ArticleNumber and Header are filled in by this assembly, not
    /// by handlers.
    /// </summary>
    internal SnntpGroupSearchEventArgs() {
    }
  }
  
}
