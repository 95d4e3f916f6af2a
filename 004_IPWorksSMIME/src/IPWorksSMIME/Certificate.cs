using System;
using System.ComponentModel;
using nsoftware.core;
namespace nsoftware.IPWorksSMIME {
  /// <summary>
  /// A digital certificate: read from its encoding or taken from a certificate store, with its private key when the store holds it.
  /// </summary>
  [TypeConverter(typeof(ExpandableObjectConverter))]
  public class Certificate : ICloneable {
    private ipm80d2 obj = null;

    /// <summary>
    /// An empty certificate with no encoding or store behind it.
    /// </summary>
    public Certificate() {
      obj = new ipm80d2();
    }

    /// <summary>The certificate of its encoding (DER, PEM or base64).</summary>
    public Certificate(byte[] encoded) {
      obj = Make(() => new ipm80d2(encoded));
    }

    /// <summary>The certificate of a store whose subject holds the text ("*": the one with a private key).</summary>
    public Certificate(CertStoreTypes storeType, string store, string storePassword, string subject) {
      obj = Make(() => new ipm80d2((int)storeType, store, storePassword, subject));
    }

    public Certificate(CertStoreTypes storeType, byte[] store, string storePassword, string subject) {
      // Takes the store contents as bytes instead of a store name or path.
      obj = Make(() => new ipm80d2((int)storeType, store, storePassword, subject));
    }

    internal Certificate(ipm80d2 obj) {
      this.obj = obj;
    }

    /// <summary>
    /// Engine failures of type ipm80o become IPWorksSMIMEException. Any other exception passes
    /// through unchanged.
    /// </summary>
    private static ipm80d2 Make(Func<ipm80d2> make) {
      try {
        return make();
      } catch (ipm80o e) {
        throw new IPWorksSMIMEException(e);
      }
    }

    internal ipm80d2 Unwrap() {
      return obj;
    }

    /// <summary>The certificate, base64 (PEM) encoded.</summary>
    public string Encoded { get { return ipm80dl.a(obj.c()); } }

    /// <summary>The certificate, DER encoded.</summary>
    public byte[] EncodedB { get { return obj.q(); } }

    public string Subject { get { return obj.u(); } }

    public string Issuer { get { return obj.e(); } }

    public string SerialNumber { get { return obj.ac(); } }

    public string EffectiveDate { get { return obj.y().EffectiveDate; } }

    public string ExpirationDate { get { return obj.y().ExpirationDate; } }

    public string ThumbprintSHA1 { get { return obj.y().ThumbprintSHA1; } }

    public int KeyLength { get { return obj.y().KeyLength; } }

    public string FriendlyName { get { return obj.af(); } }

    /// <summary>Whether the private key of the certificate is at hand.</summary>
    public bool PrivateKeyAvailable { get { return obj.i(); } }

    public object Clone() {
      // Wraps the same inner object, not a copy. No property here has a setter, so the sharing is
      // never visible through this class.
      return new Certificate(obj);
    }
  }
}
