/*
 * Supplies Spop licenses through the .NET LicenseProvider mechanism and adds a type editor that
 * defers editing to its base class. At runtime, a key saved in the LicenseContext becomes a
 * LicenseInfo and is copied to the instance's RuntimeLicense. Otherwise a key from ipm80bn.a is
 * saved into the context and an empty LicenseInfo is returned.
 */
#region Using

using System;
using System.Text;
using System.ComponentModel;
using System.Runtime.InteropServices;

using nsoftware.IPWorksSMIME;

using nsoftware.core;
using LicenseInfo = nsoftware.core.ipm80fn;
using AboutTypeEditor = nsoftware.core.ipm80by;

#endregion

namespace nsoftware.IPWorksSMIME
{
	internal class SpopExtraValues : LicenseProvider
	{
		public override License GetLicense(LicenseContext context, System.Type type, object instance,bool allowExceptions)
		{
			int rc = 0;
			
			LicenseInfo res = null;
			// early out
			if (context == null)
				return null;

			if (context.UsageMode == LicenseUsageMode.Runtime)
			{
				// 1):  Context contains saved license key
				string licKey = context.GetSavedLicenseKey(type, null);
				if (licKey != null)
				{
					// The bytes use the default encoding plus a trailing NUL, and the instance
					// must be an Spop or the cast throws.
					res = new LicenseInfo(Encoding.Default.GetBytes(licKey + "\0"));
					Spop target = (Spop)instance;
					target.RuntimeLicense = licKey;
				}
				// 2):  A license built from the saved key is returned directly.
				if (res != null)
					return res;
			}

			if (res == null)
			{
				string licKey = null;
				try {
					licKey = ipm80bn.a(24,type,ref rc);
				}
				catch (Exception)
				{
					// We cannot have exceptions leaking outside of the LicenseProvider
				}

				if (licKey != null)
				{
					context.SetSavedLicenseKey(type, licKey);
				}
			}

			// Reached whenever no saved runtime key was found, even when a key was just saved into
			// the context.
			return new LicenseInfo(null);
		}
	}
	
	#region Global Type Editors
	
	[ComVisible(false)]
	public class AboutSpopTypeEditor : AboutTypeEditor
	{
		// editors
		public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider provider, object value) 
		{
			return a(24,context, provider, value);
		}
	}
	#endregion
}
