using System;

namespace nsoftware.IPWorksSMIME{
internal class SnntpExtraValues : System.ComponentModel.LicenseProvider {

  public override System.ComponentModel.License GetLicense(System.ComponentModel.LicenseContext context, System.Type type, Object instance, bool allowExceptions) {

    int z_result = 0;
    nsoftware.core.ipm80fn license = null;

    // without a context there is nothing to look up, return null...
    if(null == context){
      return null;
    }

    // At runtime a key saved in the context wins; it is also stored on instance, so instance must
    // be an Snntp or the cast throws.
    if (context.UsageMode == System.ComponentModel.LicenseUsageMode.Runtime) {
      // get the license from the current context...
      string z_licStr = context.GetSavedLicenseKey(type, null);
      if (null != z_licStr) {
        license = new nsoftware.core.ipm80fn(System.Text.Encoding.Default.GetBytes(z_licStr + "\0"));
        ((Snntp)instance).RuntimeLicense = z_licStr;
      }

      // if we found a license return it
      if (null != license) {
        return license;
      }
    }

    // try to get a new license...
    if(null == license) {
      string z_licStr = null;
      // Any exception here is swallowed; the method still returns a license object below.
      try {
        z_licStr = nsoftware.core.ipm80bn.a(25, type, ref z_result);
      } catch (Exception) {
      }
      if (null != z_licStr) {
        context.SetSavedLicenseKey(type, z_licStr);
      }
    }

    return new nsoftware.core.ipm80fn(null);
  }
}

}
