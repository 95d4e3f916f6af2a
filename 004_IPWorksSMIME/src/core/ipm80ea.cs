using System;

namespace nsoftware.core
{

/// <summary>An SSH public key blob: strings and multiple-precision integers (a), its bytes (k).</summary>
internal class ipm80ea
{

	private ipm80ee w = new ipm80ee();

	public void a(string text)
	{
		a(ipm80dl.f(text));
	}

	public void a(byte[] data)
	{
		// Length prefix of 4 bytes, reversed from BitConverter's order; on a little-endian host 7
		// becomes 00 00 00 07.
		byte[] n = BitConverter.GetBytes(data.Length);
		Array.Reverse(n);
		w.d(n);
		w.d(data);
	}

	public byte[] k()
	{
		return w.e();
	}

}

}
