using System;
using System.Runtime.InteropServices;
using System.Text;
using nsoftware.Sys.Internal.Public;

namespace nsoftware.Sys.Internal.Private
{
	/// <summary>Certificate contexts of CryptoAPI: stores, lookup, and the fields of a certificate as text.</summary>
	internal unsafe class ipm80p
	{
		[DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
		private static extern ipm80af CreateFile(string name, int access, int share, IntPtr security, int creation, int flags, IntPtr template);

		private static ipm80t* Info(IntPtr cert)
		{
			return (ipm80t*)((ipm80f*)cert)->d;
		}

		private static string Name(ipm80ah name)
		{
			int length = ipm80i.CertNameToStr(1, ref name, 3, null, 0);
			char[] text = new char[length];
			ipm80i.CertNameToStr(1, ref name, 3, text, length);
			return new string(text, 0, Math.Max(0, length - 1));
		}

		private static string Time(ipm80s time)
		{
			return DateTime.FromFileTimeUtc(((long)time.b << 32) | (uint)time.a).ToLocalTime().ToString("dd/MM/yyyy HH:mm:ss");
		}

		private static byte[] Bytes(ipm80ah blob)
		{
			byte[] data = new byte[blob.a];
			if (blob.a > 0) Marshal.Copy(blob.b, data, 0, blob.a);
			return data;
		}

		/// <summary>Opens the file (read, write, create as asked) or keeps the handle already open.</summary>
		public static ipm80af a(int type, bool read, bool write, bool create, int share, string name, string password, IntPtr template, ipm80af store)
		{
			if (store != null && !store.IsInvalid) return store;
			ipm80af file = CreateFile(name, (read ? unchecked((int)0x80000000) : 0) | (write ? 0x40000000 : 0), share, IntPtr.Zero, create ? 2 : 3, type, template);
			if (file.IsInvalid) throw new ipm80aa(ipm80n.a());
			return file;
		}

		public static void a(IntPtr store, IntPtr cert, int disposition)
		{
			if (!ipm80i.CertAddCertificateContextToStore(store, (ipm80f*)cert, disposition, null)) throw new ipm80aa(ipm80n.a());
		}

		public static void a(IntPtr store, byte[] encoded, int disposition, ref IntPtr cert)
		{
			if (!ipm80i.CertAddEncodedCertificateToStore(store, 65537, encoded, encoded.Length, disposition, out cert)) throw new ipm80aa(ipm80n.a());
		}

		/// <summary>Deletes the key containers that importing the PFX store made.</summary>
		public static void a(IntPtr store)
		{
			for (IntPtr cert = ipm80i.CertEnumCertificatesInStore(store, IntPtr.Zero); cert != IntPtr.Zero; cert = ipm80i.CertEnumCertificatesInStore(store, cert))
			{
				int length = 0;
				if (!ipm80i.CertGetCertificateContextProperty((ipm80f*)cert, 2, IntPtr.Zero, ref length)) continue;
				IntPtr info = Marshal.AllocHGlobal(length);
				try
				{
					if (!ipm80i.CertGetCertificateContextProperty((ipm80f*)cert, 2, info, ref length)) continue;
					IntPtr provider = IntPtr.Zero;
					ipm80i.b(ref provider, Marshal.PtrToStringUni(Marshal.ReadIntPtr(info)), Marshal.PtrToStringUni(Marshal.ReadIntPtr(info, IntPtr.Size)), (uint)Marshal.ReadInt32(info, 2 * IntPtr.Size), 0x10);
				}
				finally
				{
					Marshal.FreeHGlobal(info);
				}
			}
		}

		/// <summary>The certificate of the store with this encoding, else the first whose subject holds the name ("*": any).</summary>
		public static IntPtr a(IntPtr store, string name, byte[] encoded)
		{
			if (encoded != null && encoded.Length > 0)
			{
				IntPtr wanted = ipm80i.a(65537, encoded, encoded.Length);
				if (wanted == IntPtr.Zero) throw new ipm80aa(ipm80n.a());
				try
				{
					return ipm80i.CertFindCertificateInStore(store, 65537, 0, 13 << 16, wanted, null);
				}
				finally
				{
					ipm80i.CertFreeCertificateContext((ipm80f*)wanted);
				}
			}
			if (name == null || name.Length == 0 || name == "*") return ipm80i.CertFindCertificateInStore(store, 65537, 0, 0, IntPtr.Zero, null);
			IntPtr text = Marshal.StringToHGlobalUni(name);
			try
			{
				return ipm80i.CertFindCertificateInStore(store, 65537, 0, 0x80007, text, null);
			}
			finally
			{
				Marshal.FreeHGlobal(text);
			}
		}

		public static byte[] g(IntPtr cert)
		{
			ipm80f* c = (ipm80f*)cert;
			byte[] data = new byte[c->c];
			Marshal.Copy((IntPtr)c->b, data, 0, c->c);
			return data;
		}

		public static string k(IntPtr cert) { return Name(Info(cert)->g); }

		public static string j(IntPtr cert) { return Name(Info(cert)->d); }

		public static string i(IntPtr cert) { return Time(Info(cert)->e); }

		public static string h(IntPtr cert) { return Time(Info(cert)->f); }

		public static string n(IntPtr cert) { return "" + (Info(cert)->a + 1); }

		public static string p(IntPtr cert) { return Marshal.PtrToStringAnsi((IntPtr)Info(cert)->c.a); }

		public static string l(IntPtr cert) { return Marshal.PtrToStringAnsi((IntPtr)Info(cert)->h.a.a); }

		public static int m(IntPtr cert) { return ipm80i.CertGetPublicKeyLength(65537, ref Info(cert)->h); }

		public static Public.ipm80c f(IntPtr cert) { return Info(cert)->h; }

		public static byte[] b(Public.ipm80c key) { return Bytes(key.b); }

		public static byte[] a(Public.ipm80c key) { return Bytes(key.a.b); }

		public static string o(IntPtr cert)
		{
			byte[] serial = Bytes(Info(cert)->b);
			Array.Reverse(serial);
			return BitConverter.ToString(serial).Replace("-", "");
		}

		public static string b(IntPtr cert)
		{
			int length = 0;
			if (!ipm80i.CertGetCertificateContextProperty((ipm80f*)cert, 11, IntPtr.Zero, ref length)) return "";
			IntPtr data = Marshal.AllocHGlobal(length);
			try
			{
				return ipm80i.CertGetCertificateContextProperty((ipm80f*)cert, 11, data, ref length) ? Marshal.PtrToStringUni(data) : "";
			}
			finally
			{
				Marshal.FreeHGlobal(data);
			}
		}

		public static int e(IntPtr cert) { return Info(cert)->k; }

		/// <summary>The extension after the previous one (the first for zero).</summary>
		public static IntPtr a(IntPtr cert, IntPtr previous)
		{
			return previous == IntPtr.Zero ? Info(cert)->l : previous + 4 * IntPtr.Size;
		}

		public static string d(IntPtr extension) { return Marshal.PtrToStringAnsi(Marshal.ReadIntPtr(extension)); }

		public static byte[] c(IntPtr extension)
		{
			ipm80ah value;
			value.a = Marshal.ReadInt32(extension, 2 * IntPtr.Size);
			value.b = Marshal.ReadIntPtr(extension, 3 * IntPtr.Size);
			return Bytes(value);
		}

		public static IntPtr a(byte[] pfx, string password)
		{
			fixed (byte* data = pfx)
			{
				ipm80ah blob;
				blob.a = pfx.Length;
				blob.b = (IntPtr)data;
				return a(blob, password);
			}
		}

		public static IntPtr a(ipm80ah pfx, string password)
		{
			IntPtr store = ipm80i.PFXImportCertStore(ref pfx, password, 1);
			if (store == IntPtr.Zero) throw new ipm80aa(ipm80n.a());
			return store;
		}

		/// <summary>The name of the OID, or the OID.</summary>
		public static string a(string oid)
		{
			IntPtr info = ipm80i.CryptFindOIDInfo(1, Encoding.ASCII.GetBytes(oid + "\0"), 0);
			return info == IntPtr.Zero ? oid : Marshal.PtrToStringUni(Marshal.ReadIntPtr(info, 2 * IntPtr.Size));
		}
	}
}
