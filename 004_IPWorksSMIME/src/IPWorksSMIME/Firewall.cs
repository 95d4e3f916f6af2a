using System;
using System.ComponentModel;
using nsoftware.core;
using nsoftware.core.j2cs;
namespace nsoftware.IPWorksSMIME {
  /// <summary>
  /// The Firewall type.
  /// </summary>
  [TypeConverter(typeof(ExpandableObjectConverter))]
  public class Firewall : ICloneable, IDisposable, ipm80d4 {
    private ipm80a9 obj = null;

	public Firewall() : base () {
      obj = new ipm80a9();
	}

	/// <summary>
	/// Wraps the given object as is; this wrapper and the caller share it.
	/// </summary>
	internal Firewall(ipm80a9 obj) {
      this.obj = obj;
	}

	internal ipm80a9 Unwrap() {
		return obj;
	}

	/// <summary>
/// Whether the firewall settings should be automatically detected.
	/// </summary>
	[DefaultValue(false)]
	public bool AutoDetect {
		get { return obj.d(); }
		set {
			// Failures from the wrapped object are rethrown as IPWorksSMIMEException.
			try {
				obj.a(value);
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMEException(e);
			}
		}
	}

	/// <summary>
/// The type of the firewall.
	/// </summary>
	[DefaultValue(FirewallTypes.fwNone)]
	public FirewallTypes FirewallType {
		// The cast does not validate, so an int with no matching FirewallTypes member comes back
		// as an undefined enum value.
		get { return (FirewallTypes)obj.h(); }
		set {
			try {
				// The enum is passed as its underlying int.
				obj.a((int)value);
			}
			catch (ipm80o e) {
				throw new IPWorksSMIMEException(e);
			}
		}
	}

	/// <summary>
/// The name or IP address of the firewall.
	/// </summary>
	[DefaultValue("")]
	public string Host {
		get { return obj.g(); }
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
/// A password if authentication is to be used when connecting through the firewall.
	/// </summary>
	[DefaultValue("")]
	public string Password {
		get { return obj.f(); }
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
/// The Transmission Control Protocol (TCP) port for the firewall Host.
	/// </summary>
	[DefaultValue(0)]
	public int Port {
		get { return obj.e(); }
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
/// A username if authentication is to be used when connecting through the firewall.
	/// </summary>
	[DefaultValue("")]
	public string User {
		get { return obj.c(); }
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
	/// After Dispose, obj is null: repeating Dispose does nothing, while properties and Clone throw
	/// NullReferenceException.
	/// </summary>
	public void Dispose() {
			if ((obj != null) & (obj is IDisposable)) {
				((IDisposable)(object)obj).Dispose();
			}
			obj = null;
	}

	public object Clone() {
      return new Firewall((ipm80a9)obj.Clone());
	}


	[EditorBrowsable(EditorBrowsableState.Never)]
	public string[] GetDescriptiveProps() {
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
		// False when the wrapped object lacks ipm80d4, including after Dispose leaves obj null.
		return false;
	}
  }
}
