using System;
using System.IO;
using System.ComponentModel;
using nsoftware.core;
using nsoftware.core.j2cs;
using ipm80a = nsoftware.core.j2cs.ipm80a;
namespace nsoftware.IPWorksSMIME {
  /// <summary>
  /// The MIMEPart type.
  /// </summary>
  [TypeConverter(typeof(ExpandableObjectConverter))]
  public class MIMEPart : ICloneable, IDisposable, ipm80d4 {
    /// <summary>
    /// The wrapped object that every member reads and writes. Dispose sets it to null, and any
    /// later member access then throws NullReferenceException.
    /// </summary>
    private ipm80ef obj = null;

	public MIMEPart() : base () {
      obj = new ipm80ef();
	}

    public MIMEPart(string decodedFile) : base() {
      obj = new ipm80ef(decodedFile);
    }

    public MIMEPart(byte[] decodedString) : base() {
      // The caller's array is cloned, so later edits to it do not change this part. A null array
      // is passed on as null.
      obj = new ipm80ef((byte[])decodedString == null ? null : (byte[])decodedString.Clone());
    }

    public MIMEPart(Stream partInputStream) : base() {
      obj = new ipm80ef(ipm80g.a(partInputStream));
    }

    public MIMEPart(Stream partInputStream, string encoding) : base() {
      obj = new ipm80ef(ipm80g.a(partInputStream), encoding);
    }

	/// <summary>
	/// Wraps an existing inner object without copying it, so changes made through this part are
	/// seen by every other holder of it. MIMEPartList uses this to present the items it stores.
	/// </summary>
	internal MIMEPart(ipm80ef obj) {
      this.obj = obj;
	}

	internal ipm80ef Unwrap() {
		return obj;
	}

	/// <summary>
/// The content disposition of this specific part.
	/// </summary>
	[DefaultValue("")]
	public string ContentDisposition {
		get { return obj.q(); }
		set {
			try {
				obj.h(value);
			}
			catch (ipm80o e) {
				// Inner ipm80o errors reach callers as IPWorksSMIMEException wrapping the
				// original. Every setter here follows this pattern.
				throw new IPWorksSMIMEException(e);
			}
		}
	}

	/// <summary>
/// The disposition attributes of this part.
	/// </summary>
	[DefaultValue("")]
	public string ContentDispositionAttr {
		get { return obj.f(); }
		set {
			try {
				obj.c(value);
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMEException(e);
			}
		}
	}

	/// <summary>
/// The Content ID (if any) of this specific part.
	/// </summary>
	[DefaultValue("")]
	public string ContentId {
		get { return obj.h(); }
		set {
			try {
				obj.j(value);
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMEException(e);
			}
		}
	}

	/// <summary>
/// The content type of this specific part.
	/// </summary>
	[DefaultValue("")]
	public string ContentType {
		get { return obj.g(); }
		set {
			try {
				obj.l(value);
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMEException(e);
			}
		}
	}

	/// <summary>
/// The content type attributes of this part.
	/// </summary>
	[DefaultValue("")]
	public string ContentTypeAttr {
		get { return obj.i(); }
		set {
			try {
				obj.e(value);
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMEException(e);
			}
		}
	}

	/// <summary>
/// A filename that contains data to be used for this MIME part.
	/// </summary>
	[DefaultValue("")]
	public string DecodedFile {
		get { return obj.p(); }
		set {
			try {
				obj.k(value);
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMEException(e);
			}
		}
	}

	/// <summary>
/// A byte array that contains the decoded data of this MIME part.
	/// </summary>
	public byte[] DecodedStringB {
		get { return (byte[]) obj.r(); }
		set {
			try {
				// Cloned for the same reason as in the byte[] constructor, so the caller can reuse
				// its buffer.
				obj.a(value == null ? null : (byte[])value.Clone());
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMEException(e);
			}
		}
	}

	public string DecodedString {
		// Text view of the same inner data as DecodedStringB. Setting either one replaces the
		// other.
		get { return ipm80a.a(obj.r()); }
		set {
			try {
				obj.a(ipm80a.a(value));
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMEException(e);
			}
		}
	}

	public void SetDecodedString(byte[] decodedString, int offset, int length) 
	{
		try {
			// Unlike the DecodedStringB setter, the array is passed on without being cloned.
			obj.a(decodedString, offset, length);
		}
		catch (ipm80o e) {
			throw new IPWorksSMIMEException(e);
		}
	}

	/// <summary>
/// The type of encoding used for this specific part.
	/// </summary>
	[DefaultValue(MIMEPartEncodings.pe7Bit)]
	public MIMEPartEncodings Encoding {
		// The cast depends on the inner integer following the MIMEPartEncodings order, pe7Bit = 0
		// through peUUEncode = 5.
		get { return (MIMEPartEncodings)obj.t(); }
		set {
			try {
				obj.a((int)value);
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMEException(e);
			}
		}
	}

	/// <summary>
/// The filename for this MIME part.
	/// </summary>
	[DefaultValue("")]
	public string Filename {
		get { return obj.v(); }
		set {
			try {
				obj.b(value);
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMEException(e);
			}
		}
	}

	/// <summary>
/// The headers of this specific part.
	/// </summary>
	[DefaultValue("")]
	public string Headers {
		get { return obj.d(); }
		set {
			try {
				obj.f(value);
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMEException(e);
			}
		}
	}

	/// <summary>
/// The name for this MIME part.
	/// </summary>
	[DefaultValue("")]
	public string Name {
		get { return obj.l(); }
		set {
			try {
				obj.i(value);
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMEException(e);
			}
		}
	}

	/// <summary>
/// A stream from which raw input can be read and parsed.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public Stream PartInputStream {
		get { return ipm80g.a(obj.e()); }
		set {
			try {
				obj.b(ipm80g.a(value));
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMEException(e);
			}
		}
	}

	/// <summary>
/// A stream which raw output is written into.
	/// </summary>
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[Browsable(false)]
	public Stream PartOutputStream {
		get { return ipm80g.a(obj.m()); }
		set {
			try {
				obj.c(ipm80g.a(value));
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMEException(e);
			}
		}
	}

    /// <summary>
	/// Part's content size.
	/// </summary>
	[DefaultValue(0)]
	public int Size {
		get { return obj.c(); }
	}

	public void Dispose() {
			// Dispose may be called more than once. After the first call obj is null, so only the
			// reset below runs.
			if ((obj != null) & (obj is IDisposable)) {
				((IDisposable)(object)obj).Dispose();
			}
			obj = null;
	}

	public object Clone() {
      // The new part wraps the result of the inner object's own Clone, not this part's obj.
      return new MIMEPart((ipm80ef)obj.Clone());
	}


	[EditorBrowsable(EditorBrowsableState.Never)]
	public string[] GetDescriptiveProps() {
		// If the inner object is not an ipm80d4, an empty array is returned here and false in
		// GetShouldSerialize.
		if (obj is ipm80d4) {
			return ((ipm80d4)obj).GetDescriptiveProps();
		}
		return new string[0];
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public bool GetShouldSerialize() {
		if (obj is ipm80d4) {
			return ((ipm80d4)obj).GetShouldSerialize();
		}
		return false;
	}
  }
}
