using System;
using System.Runtime.InteropServices;
using nsoftware.Sys.Internal.Public;

namespace nsoftware.Sys.Internal.Private
{
	/// <summary>
	/// The native calls of crypt32, advapi32 and kernel32 (coredll on Windows CE). The overloads a, b, c, d of one
	/// signature are the same call for each platform (see ipm80ae).
	/// </summary>
	internal unsafe class ipm80i
	{
		const string C = "crypt32.dll", A = "advapi32.dll", K = "kernel32.dll", W = "coredll.dll";

		[DllImport(C, SetLastError = true)] internal static extern bool CryptVerifyDetachedMessageSignature(ref ipm80z para, uint signerIndex, byte* signature, int signatureLength, int count, byte** parts, int* lengths, ipm80f** signer);
		[DllImport(C, SetLastError = true)] internal static extern bool CryptVerifyMessageSignature(ref ipm80z para, uint signerIndex, byte* signed, int signedLength, byte* decoded, int* decodedLength, ipm80f** signer);
		[DllImport(C, SetLastError = true)] internal static extern bool CryptSignMessage(ipm80k.SignPara* para, bool detached, int count, byte** parts, int* lengths, byte* signed, int* signedLength);
		[DllImport(C, SetLastError = true)] internal static extern bool CryptEncryptMessage(ipm80e* para, int count, ipm80f** recipients, byte* data, int length, byte* encrypted, int* encryptedLength);
		[DllImport(C, SetLastError = true)] internal static extern bool CryptDecryptMessage(ipm80o* para, byte* encrypted, int length, byte* decrypted, int* decryptedLength, ipm80f** exchangeCert);
		[DllImport(C, SetLastError = true)] internal static extern int CertFreeCertificateContext(ipm80f* cert);
		[DllImport(C, SetLastError = true)] internal static extern ipm80f* CertDuplicateCertificateContext(ipm80f* cert);
		[DllImport(C, SetLastError = true)] internal static extern bool CertAddCertificateContextToStore(IntPtr store, ipm80f* cert, int disposition, ipm80f** added);
		[DllImport(C, SetLastError = true)] internal static extern IntPtr CertFindCertificateInStore(IntPtr store, int encodingType, int findFlags, int findType, IntPtr findPara, ipm80f* previous);
		[DllImport(C, SetLastError = true)] internal static extern bool CertGetCertificateContextProperty(ipm80f* cert, int propertyId, IntPtr data, ref int length);
		[DllImport(C, SetLastError = true)] internal static extern bool CryptAcquireCertificatePrivateKey(ipm80f* cert, int flags, void* reserved, ref IntPtr provider, ref int keySpec, ref bool callerFree);
		[DllImport(C, SetLastError = true, EntryPoint = "CertCloseStore")] internal static extern bool a(IntPtr store, int flags);
		[DllImport(C, SetLastError = true, EntryPoint = "CertCreateCertificateContext")] internal static extern IntPtr a(int encodingType, byte[] encoded, int length);
		[DllImport(C, SetLastError = true)] internal static extern bool CryptDecodeObject(int encodingType, IntPtr structType, byte[] encoded, int length, int flags, byte[] output, ref int outputLength);
		[DllImport(C, SetLastError = true, EntryPoint = "CertDeleteCertificateFromStore")] internal static extern bool b(IntPtr cert);
		[DllImport(C, SetLastError = true, EntryPoint = "CertEnumSystemStore")] internal static extern bool a(int flags, IntPtr location, IntPtr arg, ipm80ae.ex callback);
		[DllImport(C, SetLastError = true, EntryPoint = "CertFreeCertificateChain")] internal static extern void a(IntPtr chain);
		[DllImport(C, SetLastError = true, CharSet = CharSet.Unicode)] internal static extern IntPtr CertOpenStore(IntPtr storeProvider, int encodingType, IntPtr provider, int flags, string name);
		[DllImport(C, SetLastError = true, CharSet = CharSet.Unicode)] internal static extern bool PFXExportCertStoreEx(IntPtr store, ipm80ah* pfx, string password, void* reserved, uint flags);
		[DllImport(C, SetLastError = true, CharSet = CharSet.Unicode)] internal static extern IntPtr PFXImportCertStore(ref ipm80ah pfx, string password, int flags);
		[DllImport(C, SetLastError = true, CharSet = CharSet.Unicode)] internal static extern bool CertStrToName(int encodingType, string name, int type, IntPtr reserved, byte[] encoded, ref int length, out IntPtr error);
		[DllImport(C, SetLastError = true, CharSet = CharSet.Unicode)] internal static extern int CertNameToStr(int encodingType, ref ipm80ah name, int type, char[] text, int length);
		[DllImport(C, SetLastError = true)] internal static extern int CertGetPublicKeyLength(int encodingType, ref Public.ipm80c key);
		[DllImport(C, SetLastError = true)] internal static extern bool CertAddEncodedCertificateToStore(IntPtr store, int encodingType, byte[] encoded, int length, int disposition, out IntPtr cert);
		[DllImport(C, SetLastError = true)] internal static extern IntPtr CertEnumCertificatesInStore(IntPtr store, IntPtr previous);
		[DllImport(C, SetLastError = true)] internal static extern bool CertSetCertificateContextProperty(IntPtr cert, int propertyId, int flags, IntPtr data);
		[DllImport(C, SetLastError = true)] internal static extern bool CryptExportPublicKeyInfo(IntPtr provider, int keySpec, int encodingType, IntPtr info, ref int length);
		[DllImport(C, SetLastError = true)] internal static extern bool CryptSignAndEncodeCertificate(IntPtr provider, int keySpec, int encodingType, IntPtr structType, void* info, Public.ipm80e* algorithm, void* reserved, byte[] encoded, ref int length);
		[DllImport(C, SetLastError = true)] internal static extern bool CertGetCertificateChain(IntPtr engine, IntPtr cert, IntPtr time, IntPtr store, IntPtr para, int flags, IntPtr reserved, out IntPtr chain);
		[DllImport(C, SetLastError = true)] internal static extern IntPtr CertAlgIdToOID(uint algorithm);
		[DllImport(C, SetLastError = true)] internal static extern IntPtr CryptFindOIDInfo(int keyType, byte[] key, int groupId);

		internal static bool a(int encodingType, int structType, byte[] encoded, int length, int flags, byte[] output, ref int outputLength)
		{
			return CryptDecodeObject(encodingType, (IntPtr)structType, encoded, length, flags, output, ref outputLength);
		}

		internal static IntPtr a(int storeProvider, int encodingType, IntPtr provider, int flags, string name)
		{
			return CertOpenStore((IntPtr)storeProvider, encodingType, provider, flags, name);
		}

		/// <summary>Sets the key container (named in the buffer) of a certificate, for the key spec and provider flags.</summary>
		internal static bool a(IntPtr cert, uint keySpec, uint flags, char[] container)
		{
			return ipm80q.a(new string(container).TrimEnd('\0'), null, 1, (int)keySpec, flags, cert, false);
		}

		/// <summary>The OID of the ALG_ID read in the data at the offset.</summary>
		internal static string a(uint type, byte[] data, int offset)
		{
			return Marshal.PtrToStringAnsi(CertAlgIdToOID(type == 3 ? BitConverter.ToUInt32(data, offset) : type));
		}

		internal static bool a(IntPtr store, ipm80ah* pfx, string password, void* reserved, uint flags)
		{
			return PFXExportCertStoreEx(store, pfx, password, reserved, flags);
		}

		// Key containers: CE (a) and desktop (b); key calls of ipm80ae.e and h: CE (c) and desktop (d).
		[DllImport(W, SetLastError = true, EntryPoint = "CryptAcquireContextW", CharSet = CharSet.Unicode)] internal static extern bool a(ref IntPtr provider, string container, string providerName, uint type, uint flags);
		[DllImport(A, SetLastError = true, EntryPoint = "CryptAcquireContextW", CharSet = CharSet.Unicode)] internal static extern bool b(ref IntPtr provider, string container, string providerName, uint type, uint flags);
		[DllImport(W, SetLastError = true, EntryPoint = "CryptReleaseContext")] internal static extern bool a(IntPtr provider, uint flags);
		[DllImport(A, SetLastError = true, EntryPoint = "CryptReleaseContext")] internal static extern bool b(IntPtr provider, uint flags);
		[DllImport(W, SetLastError = true, EntryPoint = "CryptGenKey")] internal static extern bool a(IntPtr provider, int algorithm, uint flags, ref IntPtr key);
		[DllImport(A, SetLastError = true, EntryPoint = "CryptGenKey")] internal static extern bool b(IntPtr provider, int algorithm, uint flags, ref IntPtr key);
		[DllImport(W, SetLastError = true, EntryPoint = "CryptGetKeyParam")] internal static extern bool a(IntPtr key, uint param, byte[] data, ref int length, uint flags);
		[DllImport(A, SetLastError = true, EntryPoint = "CryptGetKeyParam")] internal static extern bool b(IntPtr key, uint param, byte[] data, ref int length, uint flags);
		[DllImport(W, SetLastError = true, EntryPoint = "CryptGetUserKey")] internal static extern bool a(IntPtr provider, int keySpec, ref IntPtr key);
		[DllImport(A, SetLastError = true, EntryPoint = "CryptGetUserKey")] internal static extern bool b(IntPtr provider, int keySpec, ref IntPtr key);
		[DllImport(W, SetLastError = true, EntryPoint = "CryptExportKey")] internal static extern bool a(IntPtr key, IntPtr exportKey, int blobType, int flags, byte[] data, ref int length);
		[DllImport(A, SetLastError = true, EntryPoint = "CryptExportKey")] internal static extern bool b(IntPtr key, IntPtr exportKey, int blobType, int flags, byte[] data, ref int length);
		[DllImport(W, SetLastError = true, EntryPoint = "CryptImportKey")] internal static extern bool a(IntPtr provider, byte[] data, int length, IntPtr publicKey, uint flags, ref IntPtr key);
		[DllImport(A, SetLastError = true, EntryPoint = "CryptImportKey")] internal static extern bool b(IntPtr provider, byte[] data, int length, IntPtr publicKey, uint flags, ref IntPtr key);
		[DllImport(W, SetLastError = true, EntryPoint = "CryptDestroyKey")] internal static extern bool c(IntPtr key);
		[DllImport(A, SetLastError = true, EntryPoint = "CryptDestroyKey")] internal static extern bool d(IntPtr key);
		[DllImport(W, SetLastError = true, EntryPoint = "CryptGetProvParam")] internal static extern bool c(IntPtr provider, uint param, byte[] data, ref int length, uint flags);
		[DllImport(A, SetLastError = true, EntryPoint = "CryptGetProvParam")] internal static extern bool d(IntPtr provider, uint param, byte[] data, ref int length, uint flags);

		// File handles: Windows 9x (a), CE (b), NT (c).
		[DllImport(K, SetLastError = true)] internal static extern bool CloseHandle(IntPtr handle);
		[DllImport(K, SetLastError = true, EntryPoint = "CloseHandle")] internal static extern int c(ipm80af handle);
		[DllImport(W, SetLastError = true, EntryPoint = "CloseHandle")] internal static extern int b(ipm80af handle);
		[DllImport(K, SetLastError = true, EntryPoint = "WriteFile")] private static extern int WriteFileK(ipm80af handle, void* data, uint length, int* written, void* overlapped);
		[DllImport(W, SetLastError = true, EntryPoint = "WriteFile")] private static extern int WriteFileW(ipm80af handle, void* data, uint length, int* written, void* overlapped);
		[DllImport(K, SetLastError = true, EntryPoint = "SetFilePointer")] internal static extern int c(ipm80af handle, uint distance, void* distanceHigh, uint method);
		[DllImport(W, SetLastError = true, EntryPoint = "SetFilePointer")] internal static extern int b(ipm80af handle, uint distance, void* distanceHigh, uint method);
		[DllImport(K, SetLastError = true, EntryPoint = "GetFileInformationByHandle")] internal static extern int c(ipm80af handle, ref ipm80ad info);
		[DllImport(W, SetLastError = true, EntryPoint = "GetFileInformationByHandle")] internal static extern int b(ipm80af handle, ref ipm80ad info);
		internal static int a(ipm80af handle) { return c(handle); }
		internal static int a(ipm80af handle, uint distance, void* distanceHigh, uint method) { return c(handle, distance, distanceHigh, method); }
		internal static int a(ipm80af handle, ref ipm80ad info) { return c(handle, ref info); }
		internal static int a(ipm80af handle, void* data, uint length, int* written) { return WriteFileK(handle, data, length, written, null); }
		internal static int b(ipm80af handle, void* data, uint length, int* written) { return WriteFileW(handle, data, length, written, null); }
		internal static int c(ipm80af handle, void* data, uint length, int* written) { return WriteFileK(handle, data, length, written, null); }
	}
}
