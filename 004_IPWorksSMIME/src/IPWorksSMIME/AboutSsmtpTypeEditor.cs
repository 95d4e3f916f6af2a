using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using nsoftware.core;

namespace nsoftware.IPWorksSMIME {
   // editor for the About property
   [ComVisible(false)]
   public class AboutSsmtpTypeEditor : ipm80by {
      public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
         // The base does all the editing. This class only supplies its fixed selector and forwards
         // the arguments.
         return a(23, context, provider, value);
      }
   }
}
