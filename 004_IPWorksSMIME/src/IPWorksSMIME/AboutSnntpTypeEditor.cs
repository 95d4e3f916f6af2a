/*
 * Overrides EditValue to pass the context, service provider and current value, with the fixed code
 * 25, to the inherited a method and return its result.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;  // for the ComVisible attribute

namespace nsoftware.IPWorksSMIME{

[ComVisible(false)]
public class AboutSnntpTypeEditor : nsoftware.core.ipm80by  {

  public override Object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, Object value) {

    return a(25, context, provider, value);

  }

}

}
