using System;
using System.Collections.Generic;
using System.IO;

namespace nsoftware.core
{

/// <summary>
/// An OBJECT IDENTIFIER (a, dotted).
/// </summary>
internal class ipm80dj : ipm80d9
{

	internal string a = "";

	public ipm80dj() : base(6)
	{
	}

	protected internal override byte[] jl()
	{
		string[] parts = a.Split('.');
		MemoryStream m = new MemoryStream();
		for (int k = 1; k < parts.Length; k++)
		{
			ulong v = ulong.Parse(parts[k]);
			if (k == 1) v += 40 * ulong.Parse(parts[0]);
			List<byte> b = new List<byte>();
			do
			{
				b.Insert(0, (byte)((v & 0x7f) | (b.Count > 0 ? 0x80UL : 0)));
				v >>= 7;
			}
			while (v > 0);
			m.Write(b.ToArray(), 0, b.Count);
		}
		return m.ToArray();
	}

	protected internal override void jn()
	{
		string s = "";
		ulong v = 0;
		foreach (byte x in jd)
		{
			v = (v << 7) | (ulong)(x & 0x7f);
			if ((x & 0x80) != 0) continue;
			s += s.Length == 0 ? (v < 80 ? v / 40 : 2) + "." + (v < 80 ? v % 40 : v - 80) : "." + v;
			v = 0;
		}
		a = s;
	}

}

}
