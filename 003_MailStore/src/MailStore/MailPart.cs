using System;

// The native MailPart object: a handle to the C# part (MailPartCore).
public struct MailPart
{
	internal int Id;
	internal IntPtr Obj;
}
