/*
 * Read-only payload for OnGroupOverview. Snntp's dispatcher copies one overview line's nine values
 * into the internal fields before raising the event, so each event describes one article.
 */
using nsoftware.core;

namespace nsoftware.IPWorksSMIME {
  using System;
  
  /// <summary>
  ///   The arguments for the GroupOverview event of Snntp.
  /// </summary>
  public class SnntpGroupOverviewEventArgs : System.EventArgs {

    internal int _ArticleNumber;
    internal string _Subject;
    internal string _From;
    internal string _ArticleDate;
    internal string _MessageId;
    internal string _References;
    /// <summary>
    /// Size and line count are plain ints passed through from the core.
    /// </summary>
    internal int _ArticleSize;
    internal int _ArticleLines;
    internal string _OtherHeaders;
    
    
    public int ArticleNumber { 
      get { return _ArticleNumber; }
    }
    
    public string Subject { 
      get { return _Subject; }
    }
    
    public string From { 
      get { return _From; }
    }
    
    public string ArticleDate { 
      get { return _ArticleDate; }
    }
    
    public string MessageId { 
      get { return _MessageId; }
    }
    
    public string References { 
      get { return _References; }
    }
    
    public int ArticleSize { 
      get { return _ArticleSize; }
    }
    
    public int ArticleLines { 
      get { return _ArticleLines; }
    }
    
    public string OtherHeaders { 
      get { return _OtherHeaders; }
    }
    
    internal SnntpGroupOverviewEventArgs() {
    }
  }
  
}
