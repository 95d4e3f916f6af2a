using System;
using System.Collections;
using System.ComponentModel;

namespace nsoftware.core
{

/// <summary>
/// The licence context used under a web host: keys saved for the process.
/// </summary>
internal class ipm80go : LicenseContext
{

	private static Hashtable keys = new Hashtable();

	public override LicenseUsageMode UsageMode
	{
		get { return LicenseUsageMode.Runtime; }
	}

	public override string GetSavedLicenseKey(Type type, System.Reflection.Assembly resourceAssembly)
	{
		lock (keys)
		{
			return (string)keys[type.FullName];
		}
	}

	public override void SetSavedLicenseKey(Type type, string key)
	{
		lock (keys)
		{
			keys[type.FullName] = key;
		}
	}

}

}
