/*
 * A property-grid type editor that asks for a modal edit style when editing a live instance;
 * method a builds a query string from a license lookup and a node value, opens it with the shell
 * and returns a fixed caption.
 */
using System;
using Microsoft.Win32;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace nsoftware.core
{
[System.Runtime.InteropServices.ComVisible(false)]
public class ipm80by : UITypeEditor
{
	public object a(int A_0, ITypeDescriptorContext A_1, IServiceProvider A_2, object A_3)
	{
		int licenseCode = 0;
		String serial = null;
		
		try
		{
			serial = ipm80bn.a(A_0, null, ref licenseCode, ref serial, false);
		}
		catch (Exception)
		{
		}
		// Errors from the lookup are swallowed, so licenseCode stays 0 and the letter is 'A'; a
		// code of 2 gives 'C'.
		char codeChar = (char)('A' + licenseCode);
		
		String url = "http://www.product-info.example/about/?prod=IMN8A";
		url += "&code=" + codeChar + "&bld=4121&nodeid=" + ipm80ak.a() + "&sno=" + serial;
		System.Diagnostics.Process.Start(url);
		return "IP*Works! S/MIME V8 [Build 4121]";
	}
	public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
	{
		if (context != null && context.Instance != null)
		{
			return UITypeEditorEditStyle.Modal;
		}
		
		return base.GetEditStyle(context);
	}
}
}
