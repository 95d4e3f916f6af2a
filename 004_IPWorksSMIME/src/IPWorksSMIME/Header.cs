using System;
using System.ComponentModel;
using nsoftware.core;
namespace nsoftware.IPWorksSMIME {
  /// <summary>
  /// The Header type.
  /// </summary>
  [TypeConverter(typeof(ExpandableObjectConverter))]
  public class Header : ICloneable {
    private ipm80dz obj = null;

	public Header() {
      obj = new ipm80dz();
	}

	public Header(string field, string value) {
      obj = new ipm80dz(field, value);
	}

	/// <summary>
	/// Shares the given ipm80dz rather than copying it; the lists use this to wrap their stored
	/// items.
	/// </summary>
	internal Header(ipm80dz obj) {
      this.obj = obj;
	}

	internal ipm80dz Unwrap() {
		return obj;
	}

	/// <summary>
/// The name of the header.
	/// </summary>
	[DefaultValue("")]
	public string Field {
		get { return obj.b(); }
		set { obj.a(value); }
	}

	/// <summary>
/// The value of the header.
	/// </summary>
	[DefaultValue("")]
	public string Value {
		get { return obj.a(); }
		set { obj.c(value); }
	}

	public object Clone() {
      // Wraps a clone of the ipm80dz, not the same instance.
      return new Header((ipm80dz)obj.Clone());
	}
  }
}
