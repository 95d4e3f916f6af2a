using System;
using System.Runtime.InteropServices;
using nsoftware.Sys.Internal.Public;

namespace nsoftware.Sys.Internal.Private
{
	/// <summary>Certificates and requests made by CryptoAPI, PFX export, and the chains of a certificate.</summary>
	internal unsafe class ipm80q
	{
		private static byte* Oid(byte[] oid)
		{
			// The OID ends at its first zero byte, or at the array's end if it has none. A zero
			// terminator is always appended.
			int n = Array.IndexOf(oid, (byte)0);
			n = n < 0 ? oid.Length : n;
			IntPtr p = Marshal.AllocHGlobal(n + 1);
			Marshal.Copy(oid, 0, p, n);
			Marshal.WriteByte(p, n, 0);
			return (byte*)p;
		}

		public static void a(byte[] oid, ref ipm80t info)
		{
			info.c.a = Oid(oid);
		}

		/// <summary>Exports the public key of the key pair into the key info.</summary>
		public static void a(int size, IntPtr provider, int keySpec, ref Public.ipm80c info)
		{
			IntPtr buffer = Marshal.AllocHGlobal(size);
			if (!ipm80i.CryptExportPublicKeyInfo(provider, keySpec, 65537, buffer, ref size)) throw new ipm80aa(ipm80n.a());
			info = *(Public.ipm80c*)buffer;
		}

		/// <summary>Sets the key container of the certificate (CERT_KEY_PROV_INFO).</summary>
		public static void a(string container, string provider, uint providerType, int keySpec, uint flags, IntPtr cert)
		{
			if (!a(container, provider, providerType, keySpec, flags, cert, true)) throw new ipm80aa(ipm80n.a());
		}

		internal static bool a(string container, string provider, uint providerType, int keySpec, uint flags, IntPtr cert, bool set)
		{
			int p = IntPtr.Size;
			// Offset of the pointer that follows two pointers and three ints, rounded up to
			// pointer alignment. With p = 8: (16 + 12 + 7) & ~7 = 32. With p = 4: (8 + 12 + 3) &
			// ~3 = 20.
			int r = (2 * p + 12 + p - 1) & ~(p - 1);
			// Room for that pointer plus the key spec int, padded to a pointer.
			IntPtr info = Marshal.AllocHGlobal(r + 2 * p);
			// A null provider name is written as a null pointer.
			IntPtr name = Marshal.StringToHGlobalUni(container), prov = provider == null ? IntPtr.Zero : Marshal.StringToHGlobalUni(provider);
			try
			{
				Marshal.WriteIntPtr(info, 0, name);
				Marshal.WriteIntPtr(info, p, prov);
				Marshal.WriteInt32(info, 2 * p, (int)providerType);
				Marshal.WriteInt32(info, 2 * p + 4, (int)flags);
				// No provider parameters: a zero count here and a null array at r.
				Marshal.WriteInt32(info, 2 * p + 8, 0);
				Marshal.WriteIntPtr(info, r, IntPtr.Zero);
				Marshal.WriteInt32(info, r + p, keySpec);
				return ipm80i.CertSetCertificateContextProperty(cert, 2, 0, info);
			}
			finally
			{
				// The strings and the block are freed in every case, including when a write or the
				// call throws.
				Marshal.FreeHGlobal(name);
				if (prov != IntPtr.Zero) Marshal.FreeHGlobal(prov);
				Marshal.FreeHGlobal(info);
			}
		}

		/// <summary>Signs and encodes the certificate.</summary>
		public static void a(IntPtr provider, int keySpec, ipm80t info, Public.ipm80e algorithm, byte[] output, ref int length)
		{
			if (!ipm80i.CryptSignAndEncodeCertificate(provider, keySpec, 65537, (IntPtr)2, &info, &algorithm, null, output, ref length)) throw new ipm80aa(ipm80n.a());
		}

		/// <summary>Signs and encodes the certificate request with the algorithm of the OID.</summary>
		public static void a(IntPtr provider, int keySpec, byte[] oid, Public.ipm80o info, byte[] output, ref int length)
		{
			Public.ipm80e algorithm = new Public.ipm80e();
			algorithm.a = Oid(oid);
			if (!ipm80i.CryptSignAndEncodeCertificate(provider, keySpec, 65537, (IntPtr)4, &info, &algorithm, null, output, ref length)) throw new ipm80aa(ipm80n.a());
		}

		/// <summary>Exports the store as PFX.</summary>
		public static byte[] a(int size, IntPtr store, ipm80ah blob, string password, uint flags)
		{
			// The first call reports the needed size in blob.a. Memory of that size is then
			// allocated, and the second call writes the PFX into it.
			if (!ipm80i.PFXExportCertStoreEx(store, &blob, password, null, flags)) throw new ipm80aa(ipm80n.a());
			blob.b = Marshal.AllocHGlobal(blob.a);
			try
			{
				if (!ipm80i.PFXExportCertStoreEx(store, &blob, password, null, flags)) throw new ipm80aa(ipm80n.a());
				byte[] pfx = new byte[blob.a];
				Marshal.Copy(blob.b, pfx, 0, blob.a);
				return pfx;
			}
			finally
			{
				Marshal.FreeHGlobal(blob.b);
			}
		}

		/// <summary>Decodes a certificate request.</summary>
		public static Public.ipm80o a(byte[] request)
		{
			int length = 0;
			// Two calls: a null buffer first returns the needed length, and the second decodes
			// into a buffer of that size.
			if (!ipm80i.a(65537, 4, request, request.Length, 0, null, ref length)) throw new ipm80aa(ipm80n.a());
			byte[] decoded = new byte[length];
			// On success the handle is left allocated, so decoded stays pinned while the returned
			// copy points into it.
			GCHandle kept = GCHandle.Alloc(decoded, GCHandleType.Pinned);
			if (!ipm80i.a(65537, 4, request, request.Length, 0, decoded, ref length)) { kept.Free(); throw new ipm80aa(ipm80n.a()); }
			return *(Public.ipm80o*)kept.AddrOfPinnedObject();
		}

		/// <summary>The chain context of the certificate.</summary>
		public static IntPtr a(IntPtr cert, int flags)
		{
			// Chain parameters: 64 bytes, all zeroed, with cbSize first (32 on 64-bit, 16 on
			// 32-bit).
			IntPtr para = Marshal.AllocHGlobal(64);
			try
			{
				for (int k = 0; k < 64; k += 4) Marshal.WriteInt32(para, k, 0);
				Marshal.WriteInt32(para, IntPtr.Size == 8 ? 32 : 16);
				IntPtr chain;
				if (!ipm80i.CertGetCertificateChain(IntPtr.Zero, cert, IntPtr.Zero, IntPtr.Zero, para, flags, IntPtr.Zero, out chain)) throw new ipm80aa(ipm80n.a());
				return chain;
			}
			finally
			{
				Marshal.FreeHGlobal(para);
			}
		}

		public static ipm80ag b(IntPtr chain) { return *(ipm80ag*)(chain + 4); }

		public static int h(IntPtr chain) { return Marshal.ReadInt32(chain, 12); }

		public static IntPtr i(IntPtr chain) { return Marshal.ReadIntPtr(chain, 16); }

		public static IntPtr g(IntPtr chains) { return chains + IntPtr.Size; }

		public static int e(IntPtr chains) { return Marshal.ReadInt32(Marshal.ReadIntPtr(chains), 12); }

		public static IntPtr f(IntPtr chains) { return Marshal.ReadIntPtr(Marshal.ReadIntPtr(chains), 16); }

		public static IntPtr d(IntPtr elements) { return Marshal.ReadIntPtr(Marshal.ReadIntPtr(elements), IntPtr.Size); }

		public static IntPtr c(IntPtr elements) { return elements + IntPtr.Size; }

		public static IntPtr a(IntPtr cert) { return ((ipm80f*)cert)->d; }

		public static ipm80ah j(IntPtr cert) { return ((ipm80t*)a(cert))->g; }

		public static Public.ipm80e k(IntPtr cert) { return ((ipm80t*)a(cert))->c; }
	}
}
