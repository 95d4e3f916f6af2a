using System;
using System.ComponentModel;
using nsoftware.core;
namespace nsoftware.IPWorksSMIME {
  /// <summary>
  /// An extension of a certificate: its OID, DER encoded value, and whether it is critical.
  /// </summary>
  [TypeConverter(typeof(ExpandableObjectConverter))]
  public class CertExtension : ICloneable {
    private ipm80hh obj = null;

    /// <summary>
    /// Gives an extension with an empty OID and an empty value that is not critical.
    /// </summary>
    public CertExtension() : this("", new byte[0], false) {}

    public CertExtension(string OID, byte[] value, bool critical) {
      // The inner constructor takes only the OID and value, so the critical flag is set
      // afterwards.
      obj = new ipm80hh(OID, value) { c = critical };
    }

    internal CertExtension(ipm80hh obj) {
      this.obj = obj;
    }

    internal ipm80hh Unwrap() {
      return obj;
    }

    public string OID { get { return obj.a; } set { obj.a = value; } }

    public byte[] ValueB { get { return obj.b; } set { obj.b = value; } }

    public bool Critical { get { return obj.c; } set { obj.c = value; } }

    public object Clone() {
      // Wraps the inner object's Clone() result instead of sharing this instance's inner object.
      return new CertExtension(obj.Clone());
    }
  }
}
