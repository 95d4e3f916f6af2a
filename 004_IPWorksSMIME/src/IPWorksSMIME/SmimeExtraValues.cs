namespace nsoftware.IPWorksSMIME {
	using System;
	using System.Text;
	using System.Windows.Forms;
	using System.Drawing.Design;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Security.Permissions;
	using nsoftware.core;
	using nsoftware.core.j2cs;
	using nsoftware.async;
	/// <summary>
	///   A LicenseProvider implementation for the IPWorksSMIME class.
	/// </summary>
	internal class SmimeExtraValues : LicenseProvider {
		///<summary>
		///Retrieves a license key for a Smime.
		///</summary>
		///<param name="context">A collection of information about the license.</param>
		///<param name="type">A Type describing the license the caller wants.</param>
		///<param name="instance">An optional parameter used to provide additional information.</param>
		///<param name="allowExceptions">A value specifying whether the method should throw a licensing exception on failure.</param>
		public override License GetLicense(LicenseContext context, Type type, Object instance, bool allowExceptions)
		{
			int ret_code = 0;
			ipm80fn lic = null;
			// A null context yields a null license instead of an exception; allowExceptions is
			// never read, so this method never throws on its own account.
			if (null == context) {
				return null;
			}
			// A saved key is only used at runtime; in design mode the code goes straight to
			// looking up and saving a key.
			if (context.UsageMode == LicenseUsageMode.Runtime) {
				string key = context.GetSavedLicenseKey(type, null);
				if (null != key) {
					// The key is handed over as Encoding.Default bytes with a trailing NUL byte
					// added.
					lic = new ipm80fn(Encoding.Default.GetBytes(key + "\0"));
					// Here instance must be a non-null Smime: a null instance fails on the next
					// line and any other type fails on the cast.
					Smime toTest = (Smime)instance;
					toTest.RuntimeLicense = key;
				}
				if (null != lic) {
					return lic;
				}
			}
			if (null == lic) {
				string validkey = null;
				try{
					// Any exception from the lookup is swallowed, so a failed lookup leaves
					// validkey null and nothing is saved.
					validkey = ipm80bn.a(79, type, ref ret_code);
				}
				catch(Exception){}
				if (null != validkey) {
					context.SetSavedLicenseKey(type, validkey);
				}
			}
			// Apart from a null context, a License object is always returned, built from null when
			// no saved key was used.
			return new ipm80fn(null);
		}
	}
}
