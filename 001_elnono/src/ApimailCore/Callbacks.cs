/*
 * Declares delegate types for callbacks that take nothing, an object, a string, an int, two ints,
 * a bool, or a mail part with an ArrayList. Several share the same signature but are still
 * distinct types, so one cannot be assigned to another without wrapping.
 */
using System.Runtime.InteropServices;

namespace ApimailCore
{
	internal delegate void ObjectCallback(object p0);

	internal delegate void VoidCallback();

	internal delegate void MailPartHandler(MailStore.MailPartWrapper p0, System.Collections.ArrayList p1);

	internal delegate void NoArgCallback();

	internal delegate void ObjectNotifier(object p0);

	internal delegate void SimpleAction();

	public delegate void PublicAction();
	public delegate void PublicCallback();

	internal delegate void RangeChangedHandler(int p0, int p1);

	internal delegate void IndexChangedHandler(int p0, int p1);

	internal delegate void IntHandler(int p0);

	internal delegate void StringHandler(string p0);

	internal delegate void TextHandler(string p0);

	public delegate void PublicNotify();

	internal delegate void ObjectHandler(object p0);

	internal delegate void StatusTextHandler(string p0);

	/// <summary>
	/// MarshalAs U1 passes the bool as a single byte when this delegate is marshalled to native
	/// code.
	/// </summary>
	internal delegate void FlagHandler([MarshalAs(UnmanagedType.U1)] bool p0);
}
