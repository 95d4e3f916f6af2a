/*
 * Wraps an internal ipm80bo object and exposes File, InputStream and Name as properties that
 * forward to it. Any ipm80o raised by a setter is rethrown as IPWorksSMIMEException. The stream
 * constructors and the InputStream accessors pass streams through ipm80g.a in both directions
 * before the inner object sees them. The internal constructor and Unwrap let FileAttachmentList
 * convert between this wrapper and the inner object it stores.
 */
using System;
using System.IO;
using System.ComponentModel;
using nsoftware.core;
using nsoftware.core.j2cs;
namespace nsoftware.IPWorksSMIME {
  /// <summary>
  /// The FileAttachment type.
  /// </summary>
  [TypeConverter(typeof(ExpandableObjectConverter))]
  public class FileAttachment : ICloneable, IDisposable, ipm80d4 {
    private ipm80bo obj = null;

	public FileAttachment() : base () {
      obj = new ipm80bo();
	}

    public FileAttachment(string file) : base() {
      obj = new ipm80bo(file);
    }

    public FileAttachment(string name, string file) : base() {
      obj = new ipm80bo(name, file);
    }

    public FileAttachment(string name, Stream inputStream) : base() {
      obj = new ipm80bo(name, ipm80g.a(inputStream));
    }

    public FileAttachment(string name, Stream inputStream, string encoding) : base() {
      obj = new ipm80bo(name, ipm80g.a(inputStream), encoding);
    }

	/// <summary>
	/// Adopts the given inner object by reference, so this wrapper and whoever supplied obj share
	/// one state; FileAttachmentList uses this to wrap each item it hands out.
	/// </summary>
	internal FileAttachment(ipm80bo obj) {
      this.obj = obj;
	}

	/// <summary>
	/// Returns the same reference held in obj, not a copy, so changes made through the result are
	/// seen by this wrapper.
	/// </summary>
	internal ipm80bo Unwrap() {
		return obj;
	}

	/// <summary>
/// The file that will be sent as an attachment.
	/// </summary>
	[DefaultValue("")]
	public string File {
		get { return obj.a(); }
		set {
			try {
				obj.a(value);
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMEException(e);
			}
		}
	}

	/// <summary>
/// A stream from which raw input can be read and parsed.
	/// </summary>
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[Browsable(false)]
	public Stream InputStream {
		get { return ipm80g.a(obj.b()); }
		set {
			try {
				obj.a(ipm80g.a(value));
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMEException(e);
			}
		}
	}

	/// <summary>
/// The name of the sent attachment which will appear in the receiver's mail system.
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
	/// After this runs obj is null, so any later property access on this instance throws
	/// NullReferenceException.
	/// </summary>
	public void Dispose() {
			if ((obj != null) & (obj is IDisposable)) {
				((IDisposable)(object)obj).Dispose();
			}
			obj = null;
	}

	public object Clone() {
      // The new wrapper holds whatever obj.Clone returns rather than this instance's obj.
      return new FileAttachment((ipm80bo)obj.Clone());
	}


	[EditorBrowsable(EditorBrowsableState.Never)]
	public string[] GetDescriptiveProps() {
		// Falls back to an empty array when the inner object does not implement ipm80d4.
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
