using System;

// The native Email object: its id (compareTo) and a handle to the C# object doing the work (EmailCore).
public struct Email
{
	internal int Id;
	internal IntPtr Obj;
}
