/*
 * A 4-byte sequential native struct whose Assign and Release hand copying and clearing to Module1
 * helpers.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct NativeSlot
{
	[SpecialName]
	public unsafe static void Assign(NativeSlot* destination, NativeSlot* source)
	{
		Module1.CopySlot(destination, source);
	}

	[SpecialName]
	public unsafe static void Release(NativeSlot* slot)
	{
		Module1.ClearSlot(slot);
	}
}
