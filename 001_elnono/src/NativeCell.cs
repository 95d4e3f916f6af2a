/*
 * A 4-byte sequential native struct whose Assign and Release hand copying and clearing to Module1
 * helpers.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct NativeCell
{
	[SpecialName]
	public unsafe static void Assign(NativeCell* destination, NativeCell* source)
	{
		Module1.CopyCell(destination, source);
	}

	[SpecialName]
	public unsafe static void Release(NativeCell* cell)
	{
		Module1.ClearCell(cell);
	}
}
