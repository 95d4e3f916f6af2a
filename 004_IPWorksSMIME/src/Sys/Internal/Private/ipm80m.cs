using System;
using System.Runtime.InteropServices;
using nsoftware.Sys.Internal.Public;

namespace nsoftware.Sys.Internal.Private
{
	/// <summary>An encoded X.500 name (or any blob) in native memory: allocated (a(int)), encoded from a string (a(string)), given (a()).</summary>
	internal class ipm80m
	{
		private ipm80ah blob;

		public void a(int size)
		{
			blob.b = Marshal.AllocHGlobal(size);
			blob.a = size;
		}

		public ipm80ah a()
		{
			return blob;
		}

		public void a(string name)
		{
			int size = 0;
			IntPtr error;
			if (!ipm80i.CertStrToName(65537, name, 3, IntPtr.Zero, null, ref size, out error))
				throw new ipm80aa(ipm80n.a());
			byte[] encoded = new byte[size];
			if (!ipm80i.CertStrToName(65537, name, 3, IntPtr.Zero, encoded, ref size, out error))
				throw new ipm80aa(ipm80n.a());
			a(size);
			Marshal.Copy(encoded, 0, blob.b, size);
		}
	}
}
