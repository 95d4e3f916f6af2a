/*
 * Event data with a read-only PercentDone, held in an internal field that starts at 0.
 */
namespace nsoftware.IPWorksSMIME {
  using System;

  public class MimeProgressEventArgs : EventArgs {
    internal int _PercentDone = 0;
  /// <summary>
  ///   Percent done.
  /// </summary>              
  public int PercentDone {
    get {
      return _PercentDone;
    } 
  }

  }
}
