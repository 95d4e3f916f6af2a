/*
 * Provides a design-time type editor that hands all value editing to its base class, passing a
 * fixed number along with the context, provider and value.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Runtime.InteropServices;
using nsoftware.core;
using nsoftware.IPWorksSMIME;

namespace nsoftware.IPWorksSMIME {
   [ComVisible(false)]
   public class AboutShtmlmailerTypeEditor : ipm80by {
      public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
         return base.a(42, context, provider, value);
      }
   }
}
