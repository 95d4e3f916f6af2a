/*
 * Design-time editor tied to Smime.About through its Editor attribute; EditValue forwards context,
 * provider and value to the inherited a method.
 */
namespace nsoftware.IPWorksSMIME {
	using System;
  using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.ComponentModel.Design.Serialization;
	using System.Windows.Forms;
	using System.Windows.Forms.Design;
	using System.Drawing.Design;
	using System.Resources;
	using System.Runtime.InteropServices;
	using nsoftware.core;
	using nsoftware.async;
	// editor for the About property
	[ComVisible(false)]
	public class AboutSmimeTypeEditor : ipm80by {
		public override Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value)
		{
			// Passes 79, the same constant Smime's license calls use, and returns a's result as
			// the edited value.
			return a(79, context, provider, value);
		}
	}
}
