using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using ApimailCore;

// The program's own module functions (C++/CLI module of ApimailV3): native cell copy/release and the CPS key.
internal static class Module1
{
	/// <summary>
	/// Allocated on the first setCpsPassword call and kept, so later calls overwrite it in place.
	/// </summary>
	private static unsafe CryptHandle* rKey;

	internal static unsafe void ClearCell(NativeCell* cell)
	{
		*(int*)cell = 0;
	}

	internal static unsafe void CopyCell(NativeCell* destination, NativeCell* source)
	{
		*(int*)destination = *(int*)source;
	}

	internal static unsafe void ClearSlot(NativeSlot* slot)
	{
		*(int*)slot = 0;
	}

	internal static unsafe void CopySlot(NativeSlot* destination, NativeSlot* source)
	{
		*(int*)destination = *(int*)source;
	}

	// Makes the key of the CPS encryption (getRKey) from the holder's code.
	internal static unsafe int setCpsPassword(CryptKeyHandle key, sbyte* code)
	{
		if (code == null)
			return -1;
		// SHA-1 of the code in the system ANSI code page, which is 20 bytes, all used as the key.
		byte[] hash = SHA1.Create().ComputeHash(System.Text.Encoding.Default.GetBytes(new string(code)));
		if (rKey == null)
			rKey = (CryptHandle*)Marshal.AllocHGlobal(sizeof(CryptHandle)).ToPointer();
		for (int i = 0; i < 20; i++)
			rKey->Key[i] = hash[i];
		rKey->Length = 20;
		return 0;
	}

	internal static unsafe CryptHandle* getRKey()
	{
		return rKey;
	}
}
