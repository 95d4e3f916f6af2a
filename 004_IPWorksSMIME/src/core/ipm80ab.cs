using System;
using nsoftware.Sys.Internal.Public;

namespace nsoftware.core
{

/// <summary>A key container of a CryptoAPI provider: acquired (a), its keys generated, imported or read (a, b),
/// its handles (c: provider, e: key).</summary>
internal class ipm80ab
{

	private IntPtr provider = IntPtr.Zero;

	private IntPtr key = IntPtr.Zero;

	public void a(string providerName, string container)
	{
		a(providerName, container, 0);
	}

	/// <summary>Acquires the container (flags 8: create it, 0x10: delete it, 0x20: machine keys).</summary>
	public void a(string providerName, string container, uint flags)
	{
		if (!ipm80ae.asg(ref provider, container, providerName, 1, flags))
			throw new nsoftware.Sys.Internal.Public.ipm80aa("Could not acquire the key container " + container + ": " + ipm80d.b());
		// With the delete flag (0x10) the handle is cleared, so later calls do not use it.
		if ((flags & 0x10) != 0) provider = IntPtr.Zero;
	}

	/// <summary>Generates a key pair of the key spec; the flags hold the key length in their high word.</summary>
	public void a(int keySpec, uint flags)
	{
		// The key length goes into the upper 16 bits and flag 1 is always added. For example,
		// flags 2048 become 0x08000001.
		if (!ipm80ae.asi(provider, keySpec, flags << 16 | 1, ref key))
			throw new nsoftware.Sys.Internal.Public.ipm80aa("Could not generate key: " + ipm80d.b());
	}

	/// <summary>Imports a key blob (flags 1: exportable).</summary>
	public void a(byte[] blob, int flags)
	{
		if (!ipm80ae.aso(provider, blob, blob.Length, IntPtr.Zero, (uint)flags, ref key))
			throw new nsoftware.Sys.Internal.Public.ipm80aa("Could not import key: " + ipm80d.b());
	}

	/// <summary>Whether the container holds a key of the spec (then e() is its handle).</summary>
	public bool a(int keySpec)
	{
		// The handle is written to key on success, so e() changes even though this only asks.
		return ipm80ae.asm(provider, keySpec, ref key);
	}

	public void b(int keySpec)
	{
		// Like a(int), but a missing key is an error that carries the last system error text.
		if (!a(keySpec)) throw new nsoftware.Sys.Internal.Public.ipm80aa("The key container has no key of type " + keySpec + ": " + ipm80d.b());
	}

	public IntPtr c()
	{
		return provider;
	}

	public IntPtr e()
	{
		return key;
	}

}

}
