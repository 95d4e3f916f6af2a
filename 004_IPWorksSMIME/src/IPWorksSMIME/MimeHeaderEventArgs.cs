namespace nsoftware.IPWorksSMIME {
  using System;

  public class MimeHeaderEventArgs : EventArgs {
    internal int _PartIndex = 0;
  /// <summary>
  ///   The part index for which headers are being reported.
  /// </summary>              
  public int PartIndex {
    get {
      return _PartIndex;
    } 
  }
    internal string _Field = null;
  /// <summary>
  ///   A message header field.
  /// </summary>              
  public string Field {
    get {
      return _Field;
    } 
  }
    internal byte[] _ValueB = null;
  /// <summary>
  ///   The value of the header field.
  /// </summary>              
  public byte[] ValueB {
    get {
      return _ValueB;
    } 
  }

    /// <summary>
    /// Converted from ValueB through ipm80a.a on every read; no string is cached, so repeated reads
    /// convert again.
    /// </summary>
    public string Value {
      get { return nsoftware.core.j2cs.ipm80a.a(ValueB); }
    }
  }
}
