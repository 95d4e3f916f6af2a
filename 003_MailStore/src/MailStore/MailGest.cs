using System;

// The native MailGest object: a handle to the C# mailbox (MailGestCore).
public struct MailGest
{
	internal int Id;
	internal IntPtr Obj;
}
