using System;
using System.ComponentModel;
using Microsoft.Win32;

namespace nsoftware.core
{

/// <summary>
/// Licence keys of the components. No key is made here and no key passes:
/// the runtime check refuses every key, so the public methods stay closed.
/// </summary>
internal class ipm80bn
{

	private const string Root = "Software\\nsoftware\\RT\\IMN8A";

	/// <summary>
	/// Checks the runtime licence key of a component before its first method runs.
	/// </summary>
	public static void a(int productId, Type type, string runtimeKey)
	{
		if (runtimeKey == null || runtimeKey.Length == 0)
		{
			throw new LicenseException(type, null, "No runtime license found for " + type.Name + " (product " + productId + "): set RuntimeLicense to a valid key.");
		}
		if (!b(productId, runtimeKey))
		{
			throw new LicenseException(type, null, "Invalid runtime license key for " + type.Name + " (product " + productId + ").");
		}
	}

	/// <summary>
	/// The licence installed on this machine for the component, or null (code 1: none, 2: refused).
	/// </summary>
	public static string a(int productId, Type type, ref int code)
	{
		string serial = null;
		return a(productId, type, ref code, ref serial, true);
	}

	public static string GetLocalLicense(int productId, Type type, ref int code)
	{
		return a(productId, type, ref code);
	}

	/// <summary>
	/// Reads the installed licence and its serial number; returns it only if it is valid.
	/// </summary>
	public static string a(int productId, Type type, ref int code, ref string serial, bool runtime)
	{
		string key = null;
		try
		{
			using (RegistryKey rk = Registry.CurrentUser.OpenSubKey(Root))
			{
				if (rk != null)
				{
					key = rk.GetValue(runtime ? "RTK" + productId : "Key") as string;
					serial = rk.GetValue("Serial") as string;
				}
			}
		}
		catch (Exception)
		{
		}
		if (key == null)
		{
			code = 1;
			return null;
		}
		if (!b(productId, key))
		{
			code = 2;
			return null;
		}
		code = 0;
		return key;
	}

	/// <summary>
	/// Validates a key: no key is issued for this build, so every key is refused.
	/// </summary>
	private static bool b(int productId, string key)
	{
		return false;
	}

}

}
