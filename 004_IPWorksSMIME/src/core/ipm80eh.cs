using System;
using System.Globalization;
using System.Numerics;

namespace nsoftware.core
{

/// <summary>
/// An integer of any size.
/// </summary>
internal class ipm80eh
{

	private BigInteger v;

	private ipm80eh(BigInteger value)
	{
		v = value;
	}

	/// <summary>The integer of the sign (-1, 0, 1) and the magnitude, high byte first.</summary>
	public ipm80eh(int sign, byte[] magnitude)
	{
		byte[] le = new byte[magnitude.Length + 1];
		for (int k = 0; k < magnitude.Length; k++) le[k] = magnitude[magnitude.Length - 1 - k];
		v = sign < 0 ? -new BigInteger(le) : sign == 0 ? BigInteger.Zero : new BigInteger(le);
	}

	/// <summary>The integer written in the radix (10 or 16).</summary>
	public ipm80eh(string text, int radix)
	{
		text = text.Replace(" ", "").Replace(":", "");
		bool neg = text.StartsWith("-");
		if (neg) text = text.Substring(1);
		v = radix == 16 ? BigInteger.Parse("0" + text, NumberStyles.HexNumber) : BigInteger.Parse(text, CultureInfo.InvariantCulture);
		if (neg) v = -v;
	}

	/// <summary>This to the power of the exponent, modulo the modulus.</summary>
	public ipm80eh b(ipm80eh exponent, ipm80eh modulus)
	{
		return new ipm80eh(BigInteger.ModPow(v, exponent.v, modulus.v));
	}

	/// <summary>-1, 0 or 1 as this is less than, equal to or greater than the other.</summary>
	public int f(ipm80eh other)
	{
		return v.CompareTo(other.v);
	}

	/// <summary>Number of bits of the magnitude.</summary>
	public int g()
	{
		int n = 0;
		for (BigInteger a = BigInteger.Abs(v); !a.IsZero; a >>= 1) n++;
		return n;
	}

	/// <summary>Two's complement bytes, high byte first, shortest form.</summary>
	public byte[] k()
	{
		byte[] le = v.ToByteArray();
		Array.Reverse(le);
		return le;
	}

	/// <summary>The integer written in the radix (10 or 16, lower-case digits).</summary>
	public string l(int radix)
	{
		if (radix != 16) return v.ToString(CultureInfo.InvariantCulture);
		string s = BigInteger.Abs(v).ToString("x").TrimStart('0');
		return (v.Sign < 0 ? "-" : "") + (s.Length == 0 ? "0" : s);
	}

	/// <summary>The low 32 bits of the integer.</summary>
	public int l()
	{
		return (int)(uint)(v & uint.MaxValue);
	}

	public override string ToString()
	{
		return l(10);
	}

}

}
