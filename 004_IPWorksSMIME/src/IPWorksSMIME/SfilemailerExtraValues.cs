/*
 * Provides a license for the Sfilemailer component through the .NET license provider mechanism,
 * plus a design-time editor that passes its work to a base helper. At runtime, a saved key is
 * wrapped and copied onto the control. Otherwise a key is looked up and saved into the context.
 */
using System;

namespace nsoftware.IPWorksSMIME {
  internal class SfilemailerExtraValues : System.ComponentModel.LicenseProvider {

		public override System.ComponentModel.License GetLicense(System.ComponentModel.LicenseContext context, Type type, object instance, bool allowExceptions) {
			int validate = 0;
			nsoftware.core.ipm80fn lic = null;
			string rtkey;
			Sfilemailer ctl;

			// Without a context there is nothing to read or save, so no license is given.
			if (context == null) { 
				return null;
			}

			if (context.UsageMode == System.ComponentModel.LicenseUsageMode.Runtime) {
				rtkey = context.GetSavedLicenseKey(type, null);
				if (rtkey != null)
				{
					// The key is encoded with the default code page and ends with a NUL
					// terminator.
					lic = new nsoftware.core.ipm80fn(System.Text.Encoding.Default.GetBytes(rtkey+"\0"));
					// The cast throws InvalidCastException if the instance is not a Sfilemailer.
					ctl = (Sfilemailer)instance;
					ctl.RuntimeLicense = rtkey;
				}
				if (lic != null) {
					return lic;
				}
			}

			if (lic == null) {
				try {
					// Any exception during lookup counts as no key, so nothing is saved.
					rtkey = nsoftware.core.ipm80bn.a(41, type, ref validate);
				}
				catch (System.Exception) {
					rtkey = null;
				}
				if (rtkey != null)
					context.SetSavedLicenseKey(type, rtkey);
			}

			// This license has no key and is returned whether or not a key was found.
			return new nsoftware.core.ipm80fn(null);
		}
	}
  [System.Runtime.InteropServices.ComVisible(false)]
  public class AboutSfilemailerTypeEditor : nsoftware.core.ipm80by {
    public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value) {
			return base.a(41,context,provider,value);
    }
  }
}
