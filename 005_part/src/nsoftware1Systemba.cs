using System;
using System.ComponentModel;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;

namespace nsoftware.Sys.Internal.Private
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	abstract class nsoftware1Systemba : StructBase
	{
		protected nsoftware1Systemba()
		{
		}

		protected nsoftware1Systemba(bool ownsMemory, IntPtr pointer) : base(ownsMemory, pointer)
		{
		}

		private IntPtr P(int offset)
		{
			return new IntPtr(((StructBase)this).b.ToInt64() + offset);
		}

		internal int ReadInt32(int offset)
		{
			return Marshal.ReadInt32(((StructBase)this).b, offset);
		}

		internal IntPtr ReadIntPtr(int offset)
		{
			return Marshal.ReadIntPtr(((StructBase)this).b, offset);
		}

		internal byte ReadByte(int offset)
		{
			return Marshal.ReadByte(((StructBase)this).b, offset);
		}

		internal long ReadLong(int offset, int length)
		{
			return length == 8 ? Marshal.ReadInt64(((StructBase)this).b, offset) : (uint)ReadInt32(offset);
		}

		internal byte[] ReadBString(int offset, int length)
		{
			byte[] array = new byte[length];
			Marshal.Copy(P(offset), array, 0, length);
			return array;
		}

		internal string ReadCString(int offset, int length)
		{
			return ReadCString(offset, length, true);
		}

		internal string ReadCString(int offset, int length, bool ansi)
		{
			byte[] array = ReadBString(offset, length);
			int n = 0;
			if (ansi) while (n < length && array[n] != 0) n++;
			else while (n + 1 < length && (array[n] | array[n + 1]) != 0) n += 2;
			return ansi ? Encoding.Default.GetString(array, 0, n) : Encoding.Unicode.GetString(array, 0, n);
		}

		internal string ReadPCHARString(int offset)
		{
			return Marshal.PtrToStringAnsi(ReadIntPtr(offset));
		}

		internal string ReadPWCHARString(int offset)
		{
			return Marshal.PtrToStringUni(ReadIntPtr(offset));
		}

		internal IPAddress c(int offset)
		{
			IntPtr p = ReadIntPtr(offset);
			if (p == IntPtr.Zero) return null;
			byte[] array = new byte[28];
			Marshal.Copy(p, array, 0, Math.Min(28, Math.Max(16, ReadInt32(offset + PTR_SIZE))));
			if (array[0] == 2 || array[1] == 2) return new IPAddress(new byte[] { array[4], array[5], array[6], array[7] });
			byte[] v6 = new byte[16];
			Array.Copy(array, 8, v6, 0, 16);
			return new IPAddress(v6, BitConverter.ToUInt32(array, 24));
		}

		internal AnycastAddress a(IntPtr p) { return p == IntPtr.Zero ? null : new AnycastAddress(false, p); }
		internal nsoftware1Systemv b(IntPtr p) { return p == IntPtr.Zero ? null : new nsoftware1Systemv(false, p); }
		internal nsoftware1Systemv b(int offset) { return new nsoftware1Systemv(false, P(offset)); }
		internal AdapterServerAddress c(IntPtr p) { return p == IntPtr.Zero ? null : new AdapterServerAddress(false, p); }
		internal AdapterPrefix d(IntPtr p) { return p == IntPtr.Zero ? null : new AdapterPrefix(false, p); }
		internal DnsSuffixEntry e(IntPtr p) { return p == IntPtr.Zero ? null : new DnsSuffixEntry(false, p); }
		internal MulticastAddress f(IntPtr p) { return p == IntPtr.Zero ? null : new MulticastAddress(false, p); }
		internal UnicastAddress g(IntPtr p) { return p == IntPtr.Zero ? null : new UnicastAddress(false, p); }
		internal AdapterAddresses i(IntPtr p) { return p == IntPtr.Zero ? null : new AdapterAddresses(false, p); }
		internal nsoftware1Systeme q(IntPtr p) { return p == IntPtr.Zero ? null : new nsoftware1Systeme(false, p); }
	}
}
