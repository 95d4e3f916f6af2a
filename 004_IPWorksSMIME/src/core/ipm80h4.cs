using System;
using System.Text;

namespace nsoftware.core
{

/// <summary>
/// Base of the engines of the components: shared constants, the lock object, the text charset,
/// the error pending for the running call, configuration settings and the error event.
/// </summary>
internal class ipm80h4 : IDisposable
{

	public static readonly byte[] b = new byte[0];

	public const string km = "";

	public const string ko = "\r\n";

	public static readonly byte[] i = { 13 };

	public static readonly byte[] j = { 10 };

	public static readonly byte[] k = { 13, 10 };

	public static readonly byte[] l = { 13, 10, 13, 10 };

	/// <summary>Whether Windows' CryptoAPI stores are at hand.</summary>
	public static bool p = Environment.OSVersion.Platform == PlatformID.Win32NT;

	/// <summary>Whether only FIPS algorithms are allowed (no MD5).</summary>
	public static bool q = System.Security.Cryptography.CryptoConfig.AllowOnlyFipsAlgorithms;

	protected internal object w;

	protected internal ipm80e4 s = new ipm80e4();

	protected internal ipm80o t;

	public ipm80h4(object context)
	{
		w = context != null ? context : this;
	}

	/// <summary>
	/// Whether the licence check may be skipped: never, the check always runs.
	/// </summary>
	public static bool a()
	{
		return false;
	}

	/// <summary>The object calls are synchronized on.</summary>
	public object dw()
	{
		return w;
	}

	public void f(object syncRoot)
	{
		w = syncRoot != null ? syncRoot : this;
	}

	/// <summary>Keeps the error to be thrown when the running call returns (the first one wins).</summary>
	public void d(ipm80o error)
	{
		lock (this)
		{
			if (t == null) t = error;
		}
	}

	/// <summary>Reports an error that does not stop the call.</summary>
	public void g(ipm80o error)
	{
		dv(error.a(), error.b());
	}

	/// <summary>Throws the error kept during the call, if any.</summary>
	public void dy()
	{
		ipm80o e;
		lock (this)
		{
			e = t;
			t = null;
		}
		if (e != null) throw e;
	}

	/// <summary>Fires the error event; engines with a listener pass it on.</summary>
	public virtual void dv(int code, string description)
	{
		System.Diagnostics.Trace.WriteLine("[" + code + "] " + description, GetType().Name);
	}

	/// <summary>Runs a configuration setting: "Name" reads it, "Name=Value" sets it.</summary>
	public string ar(string configurationString)
	{
		ipm80f4 setting = new ipm80f4(configurationString);
		string r = dk(setting);
		return setting.b() ? ipm80dl.j(r) : km;
	}

	protected internal virtual string dk(ipm80f4 setting)
	{
		if (setting.a("Charset"))
		{
			if (setting.b()) return s.e();
			s.b(setting.c());
		}
		else if (setting.a("CodePage"))
		{
			if (setting.b()) return s.e().Length == 0 ? "28591" : "" + ipm80dl.i(s.e()).CodePage;
			try
			{
				s.b(Encoding.GetEncoding(setting.g()).WebName);
			}
			catch (Exception ex)
			{
				throw new ipm80o(ex, 201, "Invalid code page: " + ex.Message);
			}
		}
		else
		{
			throw new ipm80o(201, "Unknown configuration setting \"" + setting.i() + "\".");
		}
		return km;
	}

	public virtual void Dispose()
	{
		t = null;
	}

}

}
