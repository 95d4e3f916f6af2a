/*
 * Resolves a license for a Shtmlmailer component. At runtime, a key already saved in the license
 * context is wrapped, copied onto the component and returned. Otherwise a locally found key is
 * saved into the context, and a license built from null is returned.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Security;
using System.Security.Permissions;
using nsoftware.core;
using nsoftware.IPWorksSMIME;

namespace nsoftware.IPWorksSMIME {
   internal class ShtmlmailerExtraValues : LicenseProvider {
      public override System.ComponentModel.License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions) {
         int i = 0;
         ipm80fn lic = null;
         String licStr;
         
         if (null == context) {
            return null;
         }

         if (context.UsageMode == LicenseUsageMode.Runtime) {
            licStr = context.GetSavedLicenseKey(type, null);
            if (licStr != null) {
               lic = new ipm80fn(Encoding.Default.GetBytes(licStr + "\0"));
               // Any instance that is not a Shtmlmailer throws InvalidCastException here.
               Shtmlmailer comp = (Shtmlmailer) instance;
               comp.RuntimeLicense = licStr;
            }
            if (lic != null) {
               return lic;
            }
         }

         if (lic == null) {
            licStr = null;
            try {
               licStr = ipm80bn.GetLocalLicense(42, type, ref i);
            } catch (System.Exception) {}
            if (licStr != null) {
               context.SetSavedLicenseKey(type, licStr);
            }
         }

         return new ipm80fn(null);
      }
   }
}
