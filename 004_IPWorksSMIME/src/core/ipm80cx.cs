using System;
using System.Security.Cryptography;
using System.Text;

namespace nsoftware.core
{

/// <summary>
/// The PKCS #12 key derivation (RFC 7292, appendix B) of a salt (a), hash (a) and password (b): keys (a), IVs (c)
/// and MAC keys (b).
/// </summary>
internal class ipm80cx
{

	private byte[] salt = ipm80h4.b;

	private byte[] password = ipm80h4.b;

	private string hash = "SHA1";

	public void a(byte[] value)
	{
		salt = value;
	}

	public void a(string hashName)
	{
		hash = hashName;
	}

	/// <summary>The password, as BMPString with its two zero bytes.</summary>
	public void b(string value)
	{
		// Null gives no password bytes at all. Any string, even an empty one, gets the two-byte
		// terminator.
		password = value == null ? ipm80h4.b : Encoding.BigEndianUnicode.GetBytes(value + "\0");
	}

	public byte[] a(int iterations, int length)
	{
		return Derive(1, iterations, length);
	}

	public byte[] c(int iterations, int length)
	{
		return Derive(2, iterations, length);
	}

	public byte[] b(int iterations, int length)
	{
		return Derive(3, iterations, length);
	}

	private static byte[] Fill(byte[] data, int v)
	{
		// Empty input stays empty, so an empty salt or password adds nothing to I.
		if (data.Length == 0) return data;
		byte[] r = new byte[v * ((data.Length + v - 1) / v)];
		for (int k = 0; k < r.Length; k++) r[k] = data[k % data.Length];
		return r;
	}

	private byte[] Derive(int id, int iterations, int length)
	{
		// CryptoConfig returns null for an unknown hash name, which then fails here.
		HashAlgorithm h = (HashAlgorithm)CryptoConfig.CreateFromName(hash);
		// u is the digest size in bytes and v the block size. SHA-1 gives u 20 and v 64. Digests
		// over 32 bytes use v 128.
		int u = h.HashSize / 8, v = u > 32 ? 128 : 64;
		byte[] d = new byte[v];
		for (int k = 0; k < v; k++) d[k] = (byte)id;
		byte[] s = Fill(salt, v), p = Fill(password, v), i = new byte[s.Length + p.Length];
		Array.Copy(s, i, s.Length);
		Array.Copy(p, 0, i, s.Length, p.Length);
		byte[] result = new byte[length];
		// Each pass yields u bytes. With SHA-1, length 24 takes two passes, copying 20 and then 4
		// bytes.
		for (int done = 0; done < length; done += u)
		{
			byte[] x = new byte[v + i.Length];
			Array.Copy(d, x, v);
			Array.Copy(i, 0, x, v, i.Length);
			byte[] a = h.ComputeHash(x);
			// An iterations value below 1 still hashes once.
			for (int n = 1; n < iterations; n++) a = h.ComputeHash(a);
			Array.Copy(a, 0, result, done, Math.Min(u, length - done));
			byte[] b = Fill(a, v);
			for (int j = 0; j < i.Length; j += v)
			{
				// Adds B plus 1 to each v-byte block of I, dropping the final carry, so the next
				// pass hashes new input.
				int carry = 1;
				for (int k = v - 1; k >= 0; k--)
				{
					carry += i[j + k] + b[k];
					i[j + k] = (byte)carry;
					carry >>= 8;
				}
			}
		}
		return result;
	}

}

}
