using System;

namespace nsoftware.Sys.Internal.Public
{
	/// <summary>The message calls of CryptoAPI: signing and verifying (here), encrypting and decrypting (Internal.cs).</summary>
	internal partial class ipm80k
	{
		/// <summary>PFN_CRYPT_GET_SIGNER_CERTIFICATE: the certificate of a signer.</summary>
		public delegate IntPtr fb(IntPtr arg, uint encodingType, IntPtr signerId, IntPtr store);

		/// <summary>CRYPT_SIGN_MESSAGE_PARA.</summary>
		internal unsafe struct SignPara
		{
			public int a, b;
			public ipm80f* c;
			public ipm80e d;
			public void* e;
			public int f;
			public ipm80f** g;
			public int h;
			public void* i;
			public int j;
			public void* k;
			public int l;
			public void* m;
			public int n, o;
		}

		/// <summary>CryptSignMessage: signs the content with the certificate's key, the hash of the OID, detached or not.</summary>
		internal unsafe static byte[] a(byte[] content, byte[] digest, IntPtr cert, bool includeCert, byte[] hashOid, bool detached)
		{
			byte[] oid = new byte[hashOid.Length + 1];
			Array.Copy(hashOid, oid, hashOid.Length);
			ipm80f* signer = (ipm80f*)cert;
			fixed (byte* pOid = oid)
			fixed (byte* pContent = content)
			{
				SignPara para = new SignPara();
				para.a = sizeof(SignPara);
				para.b = 65537;
				para.c = signer;
				para.d.a = pOid;
				if (includeCert)
				{
					para.f = 1;
					para.g = &signer;
				}
				byte* parts = pContent;
				int length = content.Length, size = 0;
				if (!nsoftware.Sys.Internal.Private.ipm80i.CryptSignMessage(&para, detached, 1, &parts, &length, null, &size))
					throw new ipm80aa(ipm80w.b());
				byte[] result = new byte[size];
				fixed (byte* pResult = result)
				{
					if (!nsoftware.Sys.Internal.Private.ipm80i.CryptSignMessage(&para, detached, 1, &parts, &length, pResult, &size))
						throw new ipm80aa(ipm80w.b());
				}
				byte[] signed = new byte[size];
				Array.Copy(result, signed, size);
				return signed;
			}
		}

		/// <summary>CryptVerifyMessageSignature: verifies a signed message and gives the length of its content.</summary>
		internal unsafe static bool a(ref ipm80z verifyPara, uint signerIndex, byte[] signed, ref int length, IntPtr signerCert)
		{
			ipm80f* pSignerCert = (ipm80f*)signerCert;
			fixed (byte* pSigned = signed)
			fixed (int* pLength = &length)
			{
				return nsoftware.Sys.Internal.Private.ipm80i.CryptVerifyMessageSignature(ref verifyPara, signerIndex, pSigned, signed.Length, null, pLength, &pSignerCert);
			}
		}

		/// <summary>CryptVerifyMessageSignature: verifies a signed message and copies its content.</summary>
		internal unsafe static bool b(ref ipm80z verifyPara, uint signerIndex, byte[] signed, byte[] content, int length, IntPtr signerCert)
		{
			ipm80f* pSignerCert = (ipm80f*)signerCert;
			fixed (byte* pSigned = signed)
			fixed (byte* pContent = content)
			{
				return nsoftware.Sys.Internal.Private.ipm80i.CryptVerifyMessageSignature(ref verifyPara, signerIndex, pSigned, signed.Length, pContent, &length, &pSignerCert);
			}
		}
	}
}
