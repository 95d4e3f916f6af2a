/*
 * Supplies the UITypeEditor that the Certmgr About property names in its Editor attribute, and
 * hands each edit to the inherited base-class routine.
 */
namespace nsoftware.IPWorksSMIME {
  using System;
    using System.Drawing.Design;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;
    using System.ComponentModel.Design.Serialization;
    using System.ComponentModel;
    using System.Security;
    using System.Resources;
    using System.Runtime.InteropServices;


	[System.Runtime.InteropServices.ComVisible(false)]
	public class AboutCertmgrTypeEditor : nsoftware.core.ipm80by {
    public override Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value) {
      // Passes every argument through unchanged, together with the constant 57.
      return a(57, context, provider, value);
    }
	}


}
