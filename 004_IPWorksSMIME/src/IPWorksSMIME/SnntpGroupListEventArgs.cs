/*
 * Read-only payload for OnGroupList. The dispatcher copies one group's name, first and last
 * article numbers and posting flag into it per event.
 */
using nsoftware.core;

namespace nsoftware.IPWorksSMIME {
  using System;
  
  /// <summary>
  ///   The arguments for the GroupList event of Snntp.
  /// </summary>
  public class SnntpGroupListEventArgs : System.EventArgs {

    internal string _Group;
    internal int _FirstArticle;
    internal int _LastArticle;
    internal bool _CanPost;
    
    
    public string Group { 
      get { return _Group; }
    }
    
    public int FirstArticle { 
      get { return _FirstArticle; }
    }
    
    public int LastArticle { 
      get { return _LastArticle; }
    }
    
    public bool CanPost { 
      get { return _CanPost; }
    }
    
    internal SnntpGroupListEventArgs() {
    }
  }
  
}
