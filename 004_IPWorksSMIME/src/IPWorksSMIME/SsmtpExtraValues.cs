using System;
using System.ComponentModel;
using System.Text;
using nsoftware.core;

namespace nsoftware.IPWorksSMIME {
   /// <summary>Licence provider of Ssmtp (product 23): a saved runtime key, else the machine's, else none.</summary>
   internal class SsmtpExtraValues : LicenseProvider {
      /// <summary>
      /// Never throws past the provider: a null context gives null, and failures reading the local
      /// key are swallowed.
      /// </summary>
      public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions) {
         int i = 0;
         if (null == context) return null;
         if (context.UsageMode == LicenseUsageMode.Runtime) {
            string saved = context.GetSavedLicenseKey(type, null);
            if (saved != null) {
               ((Ssmtp)instance).RuntimeLicense = saved;
               return new ipm80fn(Encoding.Default.GetBytes(saved + "\0"));
            }
         }
         string licStr = null;
         try {
            // Any exception leaves licStr null, so nothing is saved.
            licStr = ipm80bn.GetLocalLicense(23, type, ref i);
         } catch (Exception) {}
         if (licStr != null) context.SetSavedLicenseKey(type, licStr);
         return new ipm80fn(null);
      }
   }
}
