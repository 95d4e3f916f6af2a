using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security;
using System.Threading;
using ApiSignaturePC;
using CryptoSupport;

internal partial class Module1
{
    /// <summary>
    /// FixedAddressValueType keeps each of these static value fields at one address for its whole
    /// lifetime, so native code can hold a pointer to it.
    /// </summary>
    [FixedAddressValueType]
    internal static NativeHandle PrimaryHandle;

    [FixedAddressValueType]
    internal static int ShutdownStarted;

    [FixedAddressValueType]
    internal static NativeHandle SecondaryHandle;

    [FixedAddressValueType]
    internal static int ExitRegistered;

    [FixedAddressValueType]
    internal static NativeHandle TertiaryHandle;

    [FixedAddressValueType]
    internal static bool IsInitialized;

    [FixedAddressValueType]
    internal static NativeHandle QuaternaryHandle;

    /// <summary>
    /// Together with __onexitbegin_app_domain this bounds the app-domain exit list.
    /// _initatexit_app_domain sets both to the same address, which means the list is empty.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitend_app_domain;

    /// <summary>
    /// Holds the value from GCHandle.ToIntPtr, not an object address. It is turned back with
    /// GCHandle.FromIntPtr.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe void* ManagedValueHandle;

    /// <summary>
    /// Nesting depth of TryStartup calls. The managed handle is freed when the depth drops back to
    /// 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int NativeStartupDepth;

    [FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;

    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitbegin_app_domain;

    /// <summary>
    /// The library path is relative, so it is looked up from the current directory rather than by
    /// name alone.
    /// </summary>
    [DllImport(".\\dllapi.dll", EntryPoint = "APICheminParDefaut", CallingConvention = CallingConvention.StdCall)]
    public static extern unsafe int APICheminParDefaut(sbyte* keyPath);

    [DllImport(".\\dllapi.dll", EntryPoint = "APIDecrypterMem4", CallingConvention = CallingConvention.StdCall)]
    public static extern unsafe int APIDecrypterMem4(sbyte* donnees, sbyte** resultat, sbyte* keyFolderPath, sbyte* messageid);

    [DllImport(".\\dllapi.dll", EntryPoint = "APICcrypterMem2", CallingConvention = CallingConvention.StdCall)]
    public static extern unsafe int APICcrypterMem2(sbyte* donnees, sbyte** resultat, sbyte* Username, sbyte* keyFolderPath, sbyte* fieldto, sbyte* fieldcc, sbyte* fieldbcc);

    [DllImport(".\\dllapi.dll", EntryPoint = "APIClefParDefaut", CallingConvention = CallingConvention.StdCall)]
    public static extern unsafe int APIClefParDefaut(sbyte* keypath, sbyte* userKey);

    [DllImport(".\\dllapi.dll", EntryPoint = "APIDecrypterPJ", CallingConvention = CallingConvention.StdCall)]
    public static extern unsafe int APIDecrypterPJ(sbyte* fileNameSourceFile, sbyte* pathDestFiles, sbyte* keypath, int verbose);

    [DllImport(".\\dllapi.dll", EntryPoint = "APICApicDisposePtr", CallingConvention = CallingConvention.StdCall)]
    public static extern unsafe void APICApicDisposePtr(sbyte* data);

    [DllImport(".\\dllapi.dll", EntryPoint = "APICrypterPieceJointe", CallingConvention = CallingConvention.StdCall)]
    public static extern unsafe int APICrypterPieceJointe(sbyte* fileNameSourceFile, sbyte* fileNameDestFile, sbyte* userKey, sbyte* keypath, int format, int verbose);

    [DllImport(".\\dllapi.dll", EntryPoint = "APIGenererAccuse", CallingConvention = CallingConvention.StdCall)]
    public static extern unsafe int APIGenererAccuse(sbyte* typeaccuse, sbyte* messageid, sbyte* reponsearenvoyer);

    /// <summary>
    /// DecodePointer reverses EncodePointer within the same process.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
    [SecurityCritical]
    [SuppressUnmanagedCodeSecurity]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    public static extern unsafe void* DecodePointer(void* _Ptr);

    [DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
    [SuppressUnmanagedCodeSecurity]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    public static extern unsafe void* EncodePointer(void* _Ptr);

    /// <summary>
    /// These externs have no DllImport. MethodImplOptions.Unmanaged marks their bodies as native
    /// code in this module, and PreserveSig returns the raw result unchanged.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestroyNativeObject(std.ac* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.ac* ConstructNativeObject(std.ac* p0);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("libc", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    internal static extern unsafe void* malloc(uint p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe int sqlite3_column_int(SqliteStatement* p0, int p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe int sqlite3_reset(SqliteStatement* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe int sqlite3_bind_int(SqliteStatement* p0, int p1, int p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe int sqlite3_step(SqliteStatement* p0);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("libc", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    internal static extern unsafe void free(void* p0);

    /// <summary>
    /// Bound to free. Under cdecl the caller cleans the stack, so the extra size argument is
    /// harmless and ignored.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("libc", EntryPoint = "free", CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe void delete(void* p0, uint p1);

    /// <summary>
    /// Bound to strdup. The copy belongs to the caller and is released with free, as
    /// FindIgnoringCase does.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("libc", EntryPoint = "strdup", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    internal static extern unsafe sbyte* _strdup(sbyte* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe int sqlite3_close(SqliteConnection* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe int sqlite3_prepare_v2(SqliteConnection* p0, sbyte* p1, int p2, SqliteStatement** p3, sbyte** p4);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    internal static extern unsafe int _strlwr_s(sbyte* p0, uint p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe int sqlite3_open_v2(sbyte* p0, SqliteConnection** p1, int p2, sbyte* p3);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe int sqlite3_column_type(SqliteStatement* p0, int p1);

    /// <summary>
    /// Bound to malloc, so blocks from here are released with free or delete, which is the same
    /// function.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("libc", EntryPoint = "malloc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe void* @new(uint p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe int sqlite3_total_changes(SqliteConnection* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe int sqlite3_finalize(SqliteStatement* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe byte* sqlite3_column_text(SqliteStatement* p0, int p1);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("libc", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    internal static extern unsafe uint fread(void* p0, uint p1, uint p2, CFile* p3);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("libc", EntryPoint = "localtime", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    internal static extern unsafe B* _localtime64(long* p0);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("libc", EntryPoint = "time", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    internal static extern unsafe long _time64(long* p0);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("libc", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    internal static extern unsafe uint fwrite(void* p0, uint p1, uint p2, CFile* p3);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("libc", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    internal static extern int rand();

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("libc", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    internal static extern unsafe int fseek(CFile* p0, int p1, int p2);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("libc", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    internal static extern unsafe int fclose(CFile* p0);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("libc", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    internal static extern unsafe CFile* fopen(sbyte* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("libc", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    internal static extern unsafe int ftell(CFile* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe MailPart* ConstructMailPart(MailPart* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestroyMailPart(MailPart* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailPartIntOut1(MailPart* p0, int* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailPartBytes1(MailPart* p0, byte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailPartText1(MailPart* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailPartText2(MailPart* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailPartIntOut2(MailPart* p0, int* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailPartIntOut3(MailPart* p0, int* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailPartBytesLength1(MailPart* p0, byte* p1, int p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailPartText3(MailPart* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailPartText4(MailPart* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailPartText5(MailPart* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailPartText6(MailPart* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("libc", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    internal static extern unsafe sbyte* strchr(sbyte* p0, int p1);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("libc", EntryPoint = "strstr", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    internal static extern unsafe sbyte* FindSubstringNative(sbyte* p0, sbyte* p1);

    /// <summary>
    /// Bound to OPENSSL_sk_push in libcrypto.so.3.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("libcrypto.so.3", EntryPoint = "OPENSSL_sk_push", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    internal static extern unsafe int sk_push(StackHandle* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailTextLength1(Email* p0, sbyte* p1, int p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailTextLength2(Email* p0, sbyte* p1, int p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailAction1(Email* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailText1(Email* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailShortOut1(Email* p0, short* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailSetOwner(Email* p0, ObjectHandle* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailIntOut1(Email* p0, int* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)] [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailIntOut2(Email* p0, int* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailText2(Email* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailText3(Email* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailIntOut3(Email* p0, int* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailText4(Email* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailIntOut4(Email* p0, int* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailShortIn1(Email* p0, short p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailIntOut5(Email* p0, int* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailText5(Email* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailPartAt1(Email* p0, int p1, MailPart** p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailTextPointer1(Email* p0, sbyte** p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailTextPointer2(Email* p0, sbyte** p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailTextPointerAt(Email* p0, int p1, sbyte** p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailIntOut6(Email* p0, int* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailPart1(Email* p0, MailPart* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailPart2(Email* p0, MailPart* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailIntOut7(Email* p0, int* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailText6(Email* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailIntOut8(Email* p0, int* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailText7(Email* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailText8(Email* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailIntOut9(Email* p0, int* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailShortIn2(Email* p0, short p1);

    /// <summary>
    /// fopen_s, _strlwr_s and the exception helpers bind to msvcrt.dll, while most C functions bind
    /// to libc.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    internal static extern unsafe int fopen_s(CFile** p0, sbyte* p1, sbyte* p2);

    /// <summary>
    /// Bound to strncasecmp, which compares at most p2 bytes and ignores ASCII case.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("libc", EntryPoint = "strncasecmp", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    internal static extern unsafe int _strnicmp(sbyte* p0, sbyte* p1, uint p2);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("libcrypto.so.3", EntryPoint = "OPENSSL_sk_new_null", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    internal static extern unsafe StackHandle* sk_new_null();

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("libc", EntryPoint = "unlink", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    internal static extern unsafe int _unlink(sbyte* p0);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("libc", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    internal static extern unsafe uint strcspn(sbyte* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    internal static extern unsafe void __std_exception_copy(F* p0, F* p1);

    // PkcsTransform, PkcsTransformForRecipients, PkcsFindKey, PkcsIsCertificateValid: Module1.Pkcs.cs.

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("libc", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    internal static extern unsafe void* calloc(uint p0, uint p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DeleteArray(void* p0, uint p1);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    internal static extern unsafe void __std_exception_destroy(F* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe Email* ConstructEmail(Email* p0, Email* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe Email* ConstructEmail(Email* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestroyEmail(Email* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailTextLength3(Email* p0, sbyte* p1, int p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailAction2(Email* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailIntIn1(Email* p0, int p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailConvert1(Email* p0, byte* p1, byte** p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailConvert2(Email* p0, byte* p1, byte** p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailTextTriple(Email* p0, sbyte* p1, sbyte* p2, sbyte* p3, int p4);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailSetCharset(Email* p0, OutputCharsetOptions.Charset p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailText9(Email* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailIntOut10(Email* p0, int* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailIntIn2(Email* p0, int p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailIntIn3(Email* p0, int p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailSetCryptUtilsHandle(Email* p0, CryptUtilsHandle* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailSetCryptUtils(Email* p0, CryptUtils* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailAction3(Email* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailAction4(Email* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailIntOut11(Email* p0, int* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailText10(Email* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailIntOut12(Email* p0, int* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailText11(Email* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailIntOut13(Email* p0, int* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailText12(Email* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailUIntOut1(Email* p0, uint* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailShortOut2(Email* p0, short* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailText13(Email* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailText14(Email* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailText15(Email* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailText16(Email* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailText17(Email* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailText18(Email* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailText19(Email* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailText20(Email* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailText21(Email* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailIntOut14(Email* p0, int* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailIntIn4(Email* p0, int p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailIntIn5(Email* p0, int p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailText22(Email* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailText23(Email* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailText24(Email* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailText25(Email* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailText26(Email* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailText27(Email* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailText28(Email* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailLongIn1(Email* p0, long p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailShortOut3(Email* p0, short* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailText29(Email* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailIntOut15(Email* p0, int* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailPartRef1(Email* p0, MailPart** p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailPartRef2(Email* p0, MailPart** p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailPartRef3(Email* p0, MailPart** p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailPartRef4(Email* p0, MailPart** p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailPartRef5(Email* p0, MailPart** p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailPartRef6(Email* p0, MailPart** p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailPartAt2(Email* p0, int p1, MailPart** p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailIntOut16(Email* p0, int* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailPart2(Email* p0, int p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailAction5(Email* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EmailText30(Email* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe MailGest* ConstructMailGest(MailGest* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestroyMailGest(MailGest* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailGestAction1(MailGest* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailGestCharIn(MailGest* p0, sbyte p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailGestAction2(MailGest* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailGestAction3(MailGest* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailGestAction4(MailGest* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailGestText1(MailGest* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailGestText2(MailGest* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailGestText3(MailGest* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailGestIntIn1(MailGest* p0, int p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailGestTextLength1(MailGest* p0, sbyte* p1, int p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailGestTextLength2(MailGest* p0, sbyte* p1, int p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailGestEmail1(MailGest* p0, Email* p1, int* p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailGestEmail1(MailGest* p0, Email* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailGestEmail2(MailGest* p0, Email* p1, sbyte* p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailGestEmail2(MailGest* p0, Email* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailGestText4(MailGest* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailGestIntOut1(MailGest* p0, int* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailGestText5(MailGest* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailGestIntOut2(MailGest* p0, int* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailGestShortPair(MailGest* p0, short* p1, short* p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailGestSetCryptUtilsHandle(MailGest* p0, CryptUtilsHandle* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailGestSetOwner(MailGest* p0, ObjectHandle* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailGestAction5(MailGest* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailGestIntOut3(MailGest* p0, int* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailGestIntIn2(MailGest* p0, int p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailGestText6(MailGest* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailGestText7(MailGest* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailGestText7(MailGest* p0, uint p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailGestSetCryptUtils(MailGest* p0, CryptUtils* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailGestAction6(MailGest* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailGestAction7(MailGest* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailGestSetMutexes(MailGest* p0, ApiMutex* p1, ApiMutex* p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailGestEmail3(MailGest* p0, Email* p1, int* p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailGestTextCount1(MailGest* p0, sbyte* p1, int* p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailGestTextPair(MailGest* p0, sbyte* p1, sbyte* p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe Email* MailGestEmailAt1(MailGest* p0, int p1, short p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe Email* MailGestEmailAt1(MailGest* p0, int p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailGestTextList(MailGest* p0, sbyte*** p1, int* p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe Email* MailGestFindEmail(MailGest* p0, sbyte* p1, short p2, short p3);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailGestFindEmail(MailGest* p0, Email** p1, sbyte* p2, short p3, short p4);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe Email* MailGestEmailAt2(MailGest* p0, int p1, short p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe Email* MailGestEmailAt2(MailGest* p0, int p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe Email* MailGestEmailByText(MailGest* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailGestTextAt(MailGest* p0, int p1, sbyte* p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailGestEmail4(MailGest* p0, Email* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe Email* MailGestEmailRef1(MailGest* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe Email* MailGestEmailRef2(MailGest* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe Email* MailGestEmailRef3(MailGest* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailGestShortIn1(MailGest* p0, short p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailGestShortOut1(MailGest* p0, short* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailGestTextCount2(MailGest* p0, sbyte* p1, int* p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailGestTextCount3(MailGest* p0, sbyte* p1, int* p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailGestIntOut4(MailGest* p0, int* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe MailPart* ConstructMailPart(MailPart* p0, MailPart* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailPartPointer(MailPart* p0, void** p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailPartIntOut4(MailPart* p0, int* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailPartBytes2(MailPart* p0, byte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailPartText7(MailPart* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailPartText8(MailPart* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailPartText9(MailPart* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailPartText10(MailPart* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailPartText11(MailPart* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailPartBytes3(MailPart* p0, byte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailPartIntOut5(MailPart* p0, int* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailPartBytesLength2(MailPart* p0, byte* p1, int p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailPartSetOwner(MailPart* p0, ObjectHandle* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailPartBytesLength3(MailPart* p0, byte* p1, int p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailPartText12(MailPart* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailPartText13(MailPart* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailPartAction1(MailPart* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailPartFlagOut1(MailPart* p0, bool* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailPartPartRef1(MailPart* p0, MailPart** p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailPartPartRef2(MailPart* p0, MailPart** p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailPartPartRef3(MailPart* p0, MailPart** p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailPartPartAt1(MailPart* p0, int p1, MailPart** p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailPartPart1(MailPart* p0, MailPart* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailPartIntOut6(MailPart* p0, int* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailPartFlagOut2(MailPart* p0, bool* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailPartPartRef4(MailPart* p0, MailPart** p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailPartPartRef5(MailPart* p0, MailPart** p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailPartPartRef6(MailPart* p0, MailPart** p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailPartPartAt2(MailPart* p0, int p1, MailPart** p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailPartIntOut7(MailPart* p0, int* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MailPartPart2(MailPart* p0, MailPart* p1);

    /// <summary>
    /// strncpy pads with zeros up to p2 when the source is shorter. It writes no terminator when
    /// the source is as long or longer, so Copy adds one itself.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("libc", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    internal static extern unsafe sbyte* strncpy(sbyte* p0, sbyte* p1, uint p2);

    /// <summary>
    /// The CPS entry points use stdcall and return a 16-bit status.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("cps.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    internal static extern unsafe ushort CPS_GenereDefiAuthen(ushort p0, ushort* p1, byte* p2, qT* p3);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("cps.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    internal static extern unsafe ushort CPS_InformationsPS2(ushort p0, qU* p1, qT* p2, ushort* p3);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("libc", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    internal static extern unsafe sbyte* strcat(sbyte* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("cps.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    internal static extern unsafe ushort CPS_VerifAuthen2(ushort p0, ushort p1, byte* p2, ushort p3, byte* p4, ushort p5, byte* p6, qT* p7);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("libc", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    internal static extern unsafe uint strlen(sbyte* p0);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("cps.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    internal static extern unsafe ushort CPS_CalculSign2(ushort p0, ushort p1, byte* p2, ushort* p3, byte* p4, qT* p5, ushort* p6);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("cps.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    internal static extern unsafe ushort CPS_IntroductionCarte(ushort p0, ushort p1, qT* p2, ushort* p3, ushort* p4, byte* p5);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("cps.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    internal static extern unsafe ushort CPS_PresCodePorteur(ushort p0, byte* p1, qT* p2, ushort* p3);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("cps.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    internal static extern unsafe ushort CPS_LectureX509(ushort p0, ushort p1, ushort* p2, byte* p3, qT* p4, ushort* p5);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("cps.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    internal static extern unsafe ushort CPS_FermetureSession(ushort p0, qT* p1);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("cps.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    internal static extern unsafe ushort CPS_OuvertureSession(sbyte* p0, sbyte* p1, qT* p2, ushort* p3, byte* p4);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("cps.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    internal static extern unsafe ushort CPS_CalculAuthen2(ushort p0, ushort p1, byte* p2, ushort* p3, byte* p4, qT* p5, ushort* p6);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("libc", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    internal static extern unsafe sbyte* strcpy(sbyte* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("cps.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    internal static extern unsafe ushort CPS_VerifSign2(ushort p0, ushort p1, byte* p2, ushort p3, byte* p4, ushort p5, byte* p6, qT* p7);

    /// <summary>
    /// memcpy does not handle overlapping ranges.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("libc", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    internal static extern unsafe void* memcpy(void* p0, void* p1, uint p2);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("libc", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    internal static extern unsafe void* memset(void* p0, int p1, uint p2);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    internal static extern unsafe int __FrameUnwindFilter(bc* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* _getFiberPtrId();

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    internal static extern void _cexit();

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    internal static extern void Sleep(uint p0);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("libc", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    internal static extern void abort();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void __security_init_cookie();

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    internal static extern void terminate();

    /// <summary>
    /// Frees the pointer stored at owner + offset and nulls it, so a second call on the same field
    /// does nothing.
    /// </summary>
    private static unsafe void FreeField(byte* owner, int offset)
    {
        void** field = (void**)(owner + offset);
        if (*field != null)
        {
            free(*field);
            *field = null;
        }
    }

    /// <summary>
    /// The byte at 56 stays zero until the book is opened, and jp is called first in that case.
    /// jp's result is dropped here, while GetOpenStatus returns it.
    /// </summary>
    private static unsafe void EnsureAddressBookOpen(AddressBook* book)
    {
        if (*((byte*)book + 56) == 0)
        {
            jp(book);
        }
    }

    /// <summary>
    /// Returns a pointer into text, not into the lowered copies, which are freed before returning.
    /// Example: for "Hello World" and "WORLD", the match "world" leaves 5 bytes, so the result is
    /// text + (11 - 5) = text + 6. Returns null when there is no match.
    /// </summary>
    private static unsafe sbyte* FindIgnoringCase(sbyte* text, sbyte* pattern)
    {
        sbyte* lowerText = _strdup(text);
        sbyte* lowerPattern = _strdup(pattern);
        // The size passed includes the terminator, which _strlwr_s requires.
        _strlwr_s(lowerText, strlen(lowerText) + 1u);
        _strlwr_s(lowerPattern, strlen(lowerPattern) + 1u);
        sbyte* match = strstr(lowerText, lowerPattern);
        sbyte* result = null;
        if (match != null)
        {
            result = text + (strlen(text) - strlen(match));
        }

        free(lowerText);
        free(lowerPattern);
        return result;
    }

    /// <summary>
    /// Frees the fields at 40 and 32. The seven statement slots from 72 to 120 are then finalized
    /// before the connection closes, because sqlite3_close refuses to close while statements remain
    /// and leaves the connection open. sqlite3_finalize accepts a null statement. Only the
    /// connection is zeroed, so a second call skips the statements.
    /// </summary>
    internal static unsafe int CloseAddressBook(AddressBook* book)
    {
        byte* owner = (byte*)book;
        FreeField(owner, 40);
        FreeField(owner, 32);
        nint* connection = (nint*)(owner + 64);
        if (*connection != 0)
        {
            for (int offset = 72; offset <= 120; offset += 8)
            {
                sqlite3_finalize((SqliteStatement*)*(nint*)(owner + offset));
            }

            sqlite3_close((SqliteConnection*)*connection);
            *connection = 0;
        }

        return 0;
    }

    internal static unsafe int RemoveByUniqueId(AddressBook* book, sbyte* param_uniqueID)
    {
        EnsureAddressBookOpen(book);
        SqliteStatement* deleteStatement = (SqliteStatement*)*(nint*)((byte*)book + 104);
        // Length -1 reads up to the terminator. Destructor -1 is SQLITE_TRANSIENT, so SQLite
        // copies the id and the caller may free it after the call.
        sqlite3_bind_text(deleteStatement, 1, param_uniqueID, -1, -1);
        sqlite3_step(deleteStatement);
        // The reset lets the statement be stepped again, and the bound id stays until it is
        // rebound. The step result is not checked, and the method always returns 0.
        sqlite3_reset(deleteStatement);
        // The statement at 112 is reset as well, so it starts over after the removal.
        sqlite3_reset((SqliteStatement*)*(nint*)((byte*)book + 112));
        return 0;
    }

    /// <summary>
    /// count is zeroed before stepping. The first column of the row from the statement at 80 is
    /// then stored in it.
    /// </summary>
    internal static unsafe int ReadCount(AddressBook* book, uint* count)
    {
        EnsureAddressBookOpen(book);
        *count = 0u;
        SqliteStatement* countStatement = (SqliteStatement*)*(nint*)((byte*)book + 80);
        sqlite3_step(countStatement);
        *count = (uint)sqlite3_column_int(countStatement, 0);
        // Without this reset, the next step would continue the finished statement instead of
        // running it again.
        sqlite3_reset(countStatement);
        return 0;
    }

    internal static unsafe int NoOpAddressBookA(AddressBook* book)
    {
        return 0;
    }

    /// <summary>
    /// Returns jp's result only when the book was not yet open, and 0 otherwise.
    /// </summary>
    internal static unsafe int GetOpenStatus(AddressBook* book)
    {
        int status = 0;
        if (*((byte*)book + 56) == 0)
        {
            status = jp(book);
        }

        return status;
    }

    internal static unsafe int NoOpAddressBookB(AddressBook* book)
    {
        return 0;
    }

    /// <summary>
    /// Copies the short stored at offset 48.
    /// </summary>
    internal static unsafe int GetStatusCode(AddressBook* book, short* code)
    {
        *code = *(short*)((byte*)book + 48);
        return 0;
    }

    /// <summary>
    /// The int at 52 is the cursor that AppendEntry and GetLastEntry also move.
    /// </summary>
    internal static unsafe int GetFirstEntry(AddressBook* book, SessionContext** entry)
    {
        EnsureAddressBookOpen(book);
        *(int*)((byte*)book + 52) = 0;
        jj(book, 0u, entry);
        return 0;
    }

    /// <summary>
    /// Moves the cursor forward one place and fetches the entry at the new position.
    /// </summary>
    internal static unsafe int AppendEntry(AddressBook* book, SessionContext** entry)
    {
        EnsureAddressBookOpen(book);
        int* position = (int*)((byte*)book + 52);
        *position = *position + 1;
        jj(book, (uint)*position, entry);
        return 0;
    }

    /// <summary>
    /// ReadCount writes straight into the cursor, which is then stepped back one. A count of 5
    /// gives position 4, and a count of 0 stays at 0.
    /// </summary>
    internal static unsafe int GetLastEntry(AddressBook* book, SessionContext** entry)
    {
        EnsureAddressBookOpen(book);
        uint* position = (uint*)((byte*)book + 52);
        ReadCount(book, position);
        if (*position != 0u)
        {
            *position = *position - 1u;
        }

        jj(book, *position, entry);
        return 0;
    }

    internal static unsafe int NoOpAddressBookC(AddressBook* book)
    {
        return 0;
    }

    internal static unsafe int FreeStringPointer(AddressBook* book, void** pointer)
    {
        if (*pointer != null)
        {
            free(*pointer);
            *pointer = null;
        }

        return 0;
    }

    internal static unsafe int NoOpAddressBookD(AddressBook* book)
    {
        return 0;
    }

    internal static unsafe sbyte* LocateSubstringLower(AddressBook* book, sbyte* first, sbyte* second)
    {
        return FindIgnoringCase(first, second);
    }

    /// <summary>
    /// Compares the lowered copies byte by byte as unsigned values and returns -1, 0 or 1. "ab"
    /// against "ABC" gives -1, because the terminator is lower than 'c'.
    /// </summary>
    internal static unsafe int CompareCaseInsensitive(AddressBook* book, sbyte* first, sbyte* second)
    {
        sbyte* lowerFirst = _strdup(first);
        sbyte* lowerSecond = _strdup(second);
        _strlwr_s(lowerFirst, strlen(lowerFirst) + 1u);
        _strlwr_s(lowerSecond, strlen(lowerSecond) + 1u);
        int result;
        for (int index = 0; ; index++)
        {
            byte left = (byte)lowerFirst[index];
            byte right = (byte)lowerSecond[index];
            if (left < right)
            {
                result = -1;
                break;
            }

            if (left > right)
            {
                result = 1;
                break;
            }

            // Both bytes are equal at this point, so a zero means both strings ended together.
            if (left == 0)
            {
                result = 0;
                break;
            }
        }

        free(lowerFirst);
        free(lowerSecond);
        return result;
    }

    internal static unsafe void TraceSql(void* context, sbyte* sql)
    {
    }

    internal static unsafe B* GetLocalTime(long* _Time)
    {
        return _localtime64(_Time);
    }

    internal static unsafe long GetUnixTime(long* _Time)
    {
        return _time64(_Time);
    }

    internal static unsafe SessionContext* InitializeSession(SessionContext* session)
    {
        ks(session);
        return session;
    }

    internal static unsafe void ReleaseSession(SessionContext* session)
    {
        FreeSessionBuffers(session);
    }

    /// <summary>
    /// Frees the five buffers at 1108, 1112, 1128, 1132 and 1136 and nulls each, so a repeated
    /// release is harmless.
    /// </summary>
    internal static unsafe int FreeSessionBuffers(SessionContext* session)
    {
        byte* owner = (byte*)session;
        FreeField(owner, 1108);
        FreeField(owner, 1112);
        FreeField(owner, 1132);
        FreeField(owner, 1136);
        FreeField(owner, 1128);
        return 0;
    }

    /// <summary>
    /// The pointer is stored at 1164 as given. Nothing is copied.
    /// </summary>
    internal static unsafe int SetCallback(SessionContext* session, ApiMutex* callback)
    {
        *(ApiMutex**)((byte*)session + 1164) = callback;
        return 0;
    }

    internal static unsafe int SetRange(SessionContext* session, uint posDebut, uint Posfin)
    {
        return 0;
    }

    /// <summary>
    /// The short at 1104 is also checked by GetCountA and GetCountB, where the value 3 triggers lb.
    /// </summary>
    internal static unsafe int SetFlags(SessionContext* session, short flags)
    {
        *(short*)((byte*)session + 1104) = flags;
        return 0;
    }

    internal static unsafe int GetFlags(SessionContext* session, short* flags)
    {
        *flags = *(short*)((byte*)session + 1104);
        return 0;
    }

    /// <summary>
    /// When the byte at 1169 is zero and the flags at 1104 equal 3, lb runs before the count at
    /// 1140 is read. GetCountB does the same for 1144.
    /// </summary>
    internal static unsafe int GetCountA(SessionContext* session, int* count)
    {
        if (*((byte*)session + 1169) == 0 && *(short*)((byte*)session + 1104) == 3)
        {
            lb(session);
        }

        *count = *(int*)((byte*)session + 1140);
        return 0;
    }

    internal static unsafe int GetCountB(SessionContext* session, int* count)
    {
        if (*((byte*)session + 1169) == 0 && *(short*)((byte*)session + 1104) == 3)
        {
            lb(session);
        }

        *count = *(int*)((byte*)session + 1144);
        return 0;
    }

    /// <summary>
    /// The owner pointer is stored at 1172.
    /// </summary>
    internal static unsafe int SetOwner(SessionContext* session, ObjectHandle* newObj)
    {
        *(ObjectHandle**)((byte*)session + 1172) = newObj;
        return 0;
    }

    /// <summary>
    /// Version 1 gives 636 and version 2 gives 863. Any other version leaves *size unchanged and
    /// still returns 0.
    /// </summary>
    internal static unsafe int GetVersionSize(SessionContext* session, int* size, short version)
    {
        if (version == 1)
        {
            *size = 636;
        }
        else if (version == 2)
        {
            *size = 863;
        }

        return 0;
    }

    /// <summary>
    /// The stored size is an unsigned 32-bit value, so the long overload never sees a negative
    /// number.
    /// </summary>
    internal static unsafe int GetSize(SessionContext* session, long* size)
    {
        *size = *(uint*)((byte*)session + 972);
        return 0;
    }

    internal static unsafe int GetSize(SessionContext* session, uint* size)
    {
        *size = *(uint*)((byte*)session + 972);
        return 0;
    }

    /// <summary>
    /// Truncates to 32 bits. 4294967296 stores 0, and -1 reads back through GetSize as 4294967295.
    /// </summary>
    internal static unsafe int SetSize(SessionContext* session, long size)
    {
        *(int*)((byte*)session + 972) = (int)size;
        return 0;
    }

    internal static unsafe int FreeHandlePtr(SessionContext* session, void** pointer)
    {
        if (*pointer != null)
        {
            free(*pointer);
            *pointer = null;
        }

        return 0;
    }

    internal static unsafe int ResetSession(SessionContext* session)
    {
        return 0;
    }

    internal static unsafe sbyte* LocateSubstringLowerAlt(SessionContext* session, sbyte* first, sbyte* second)
    {
        return FindIgnoringCase(first, second);
    }

    /// <summary>
    /// Mirrors all 32 bits. 1 becomes 0x80000000, and 0x0000000F becomes 0xF0000000.
    /// </summary>
    internal static uint ReverseBits(uint x)
    {
        uint result = 0u;
        for (int bit = 0; bit < 32; bit++)
        {
            if ((x & 1u) != 0u)
            {
                result |= 1u << (31 - bit);
            }

            x >>= 1;
        }

        return result;
    }

    /// <summary>
    /// Mirrors the 8 bits. 0x01 becomes 0x80, and 0x0F becomes 0xF0.
    /// </summary>
    internal static byte ReverseByteBits(byte x)
    {
        byte result = 0;
        for (int bit = 0; bit < 8; bit++)
        {
            if ((x & (1 << bit)) != 0)
            {
                result |= (byte)(0x80 >> bit);
            }
        }

        return result;
    }

    internal static unsafe sbyte* strstr(sbyte* _String, sbyte* _SubString)
    {
        return FindSubstringNative(_String, _SubString);
    }

    internal static unsafe int WriteKeyPathToDocuments(MailSession* session, sbyte* keyPath)
    {
        // session is not read. The result is the Documents folder with a trailing backslash added
        // when missing.
        string documents = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        if (!documents.EndsWith("\\"))
        {
            documents = documents + "\\";
        }

        IntPtr ansi = Marshal.StringToHGlobalAnsi(documents);
        // strcpy takes no size, so keyPath must hold the whole ANSI path plus its terminator.
        strcpy(keyPath, (sbyte*)ansi.ToPointer());
        Marshal.FreeHGlobal(ansi);
        return 0;
    }

    /// <summary>
    /// The book pointer is stored at 20. Only the pointer is kept.
    /// </summary>
    internal static unsafe int SetAddressBook(MailSession* session, AddressBook* book)
    {
        *(AddressBook**)((byte*)session + 20) = book;
        return 0;
    }

    /// <summary>
    /// The owner pointer is stored at 4.
    /// </summary>
    internal static unsafe int SetObjectOwner(MailSession* session, ObjectHandle* newObj)
    {
        *(ObjectHandle**)((byte*)session + 4) = newObj;
        return 0;
    }

    /// <summary>
    /// nr reads the Email pointer at 16. The byte at 60 is cleared each time a mail is set.
    /// </summary>
    internal static unsafe int SetEmailRef(MailSession* session, Email* email)
    {
        *(Email**)((byte*)session + 16) = email;
        *((sbyte*)session + 60) = 0;
        return 0;
    }

    /// <summary>
    /// Destroys the part and frees it only when bit 0 of flags is set. In that case the returned
    /// pointer must not be used. The 128 passed to delete is ignored by free.
    /// </summary>
    internal static unsafe void* ReleaseMailPart(MailPart* part, uint flags)
    {
        DestroyMailPart(part);
        if ((flags & 1u) != 0u)
        {
            delete(part, 128u);
        }

        return part;
    }

    /// <summary>
    /// A null mail makes nr return -1 with an empty list, so the result is false. The method itself
    /// always returns 0.
    /// </summary>
    internal static unsafe int HasRecipients(MailSession* session, bool* result)
    {
        ArrayList recipients = new ArrayList();
        nr(session, ref recipients);
        *result = recipients.Count >= 1;
        return 0;
    }

    /// <summary>
    /// The slot at 12 must hold a handle from AllocateSignatureWrapper, because a zero slot throws
    /// on conversion. When there is no wrapper target, *result keeps whatever the caller put there.
    /// </summary>
    internal static unsafe int CheckIfCps(MailSession* session, bool* result)
    {
        SignatureWrapperHandle* wrapperHandle = (SignatureWrapperHandle*)((byte*)session + 12);
        if (GetSignatureWrapperAlt(wrapperHandle) == null)
        {
            return 0;
        }

        // A checkIfCPS result of 0 counts as a CPS card. The answer is also kept in the byte at 61
        // as 1 or 0.
        bool isCps = GetSignatureWrapper(wrapperHandle).checkIfCPS() == 0;
        *result = isCps;
        *((sbyte*)session + 61) = (sbyte)(isCps ? 1 : 0);
        return 0;
    }

    internal static unsafe int GetCertificateValid(MailSession* session, bool* valid)
    {
        // A missing PKCS session reports false instead of failing.
        PkcsSession* pkcs = *(PkcsSession**)((byte*)session + 8);
        if (pkcs == null)
        {
            *valid = false;
        }
        else
        {
            *valid = PkcsIsCertificateValid(pkcs);
        }

        return 0;
    }

    /// <summary>
    /// GetCertificateValid reads the pointer stored at 8, and ClearPkcs11 nulls it.
    /// </summary>
    internal static unsafe int SetPkcs11(MailSession* session, PkcsSession* param_pkcs11)
    {
        *(PkcsSession**)((byte*)session + 8) = param_pkcs11;
        return 0;
    }

    internal static unsafe int ClearPkcs11(MailSession* session)
    {
        *(PkcsSession**)((byte*)session + 8) = null;
        return 0;
    }

    internal static unsafe int ResetMailSession(MailSession* session)
    {
        return 0;
    }

    internal static unsafe int FreeHandle(MailSession* session, void** pointer)
    {
        if (*pointer != null)
        {
            free(*pointer);
            *pointer = null;
        }

        return 0;
    }

    /// <summary>
    /// Null gives -1, and fewer than 4 characters gives -2. Longer passwords are cut to 63 bytes by
    /// nj.
    /// </summary>
    internal static unsafe int SetPrivateKeyPassword(MailSession* session, string param_privateKeyPasswd)
    {
        if (param_privateKeyPasswd == null)
        {
            return -1;
        }

        if (param_privateKeyPasswd.Length < 4)
        {
            return -2;
        }

        IntPtr ansi = Marshal.StringToHGlobalAnsi(param_privateKeyPasswd);
        int result = nj(session, (sbyte*)ansi.ToPointer());
        Marshal.FreeHGlobal(ansi);
        return result;
    }

    /// <summary>
    /// Writes the field at 128, up to 259 bytes. SetApiFolder writes the field at 388. Both return
    /// 0 whatever nk or nl report.
    /// </summary>
    internal static unsafe int SetKeyFolder(MailSession* session, string param_apicryptFolder)
    {
        IntPtr ansi = Marshal.StringToHGlobalAnsi(param_apicryptFolder);
        nk(session, (sbyte*)ansi.ToPointer());
        Marshal.FreeHGlobal(ansi);
        return 0;
    }

    internal static unsafe int SetApiFolder(MailSession* session, string param_apicryptFolder)
    {
        IntPtr ansi = Marshal.StringToHGlobalAnsi(param_apicryptFolder);
        nl(session, (sbyte*)ansi.ToPointer());
        Marshal.FreeHGlobal(ansi);
        return 0;
    }

    /// <summary>
    /// SetUserKey writes the field at 648 and SetUserKeyText the one at 712, each holding up to 63
    /// bytes.
    /// </summary>
    internal static unsafe int SetUserKey(MailSession* session, string param_apicryptUserKey)
    {
        IntPtr ansi = Marshal.StringToHGlobalAnsi(param_apicryptUserKey);
        nm(session, (sbyte*)ansi.ToPointer());
        Marshal.FreeHGlobal(ansi);
        return 0;
    }

    internal static unsafe int SetUserKeyText(MailSession* session, string param_apicryptUserKey)
    {
        IntPtr ansi = Marshal.StringToHGlobalAnsi(param_apicryptUserKey);
        nn(session, (sbyte*)ansi.ToPointer());
        Marshal.FreeHGlobal(ansi);
        return 0;
    }

    internal static unsafe int SetSignatureWrapper(MailSession* session, ApiSignaturePCWrapper param_objApiSign)
    {
        SetSignatureWrapperTarget((SignatureWrapperHandle*)((byte*)session + 12), param_objApiSign);
        return 0;
    }

    internal static unsafe int SetStringValue(MailSession* session, string value)
    {
        IntPtr ansi = Marshal.StringToHGlobalAnsi(value);
        int result = np(session, (sbyte*)ansi.ToPointer());
        Marshal.FreeHGlobal(ansi);
        return result;
    }

    internal static unsafe sbyte* LocateSubstring(MailSession* session, sbyte* first, sbyte* second)
    {
        return FindIgnoringCase(first, second);
    }

    /// <summary>
    /// Null is stored as an empty string. nt writes the field at 1036, and SetNamedStringAlt does
    /// the same through nu for 1296.
    /// </summary>
    internal static unsafe int SetNamedString(MailSession* session, string value)
    {
        if (value == null)
        {
            value = "";
        }

        IntPtr ansi = Marshal.StringToHGlobalAnsi(value);
        int result = nt(session, (sbyte*)ansi.ToPointer());
        Marshal.FreeHGlobal(ansi);
        return result;
    }

    internal static unsafe int SetNamedStringAlt(MailSession* session, string value)
    {
        if (value == null)
        {
            value = "";
        }

        IntPtr ansi = Marshal.StringToHGlobalAnsi(value);
        int result = nu(session, (sbyte*)ansi.ToPointer());
        Marshal.FreeHGlobal(ansi);
        return result;
    }

    /// <summary>
    /// The slot holds the GCHandle as a 32-bit value, and GetSignatureWrapperAlt reads it the same
    /// way. The target stays null until SetSignatureWrapperTarget sets it.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe ApiSignaturePCWrapper GetSignatureWrapper(SignatureWrapperHandle* handle)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)handle);
        return (ApiSignaturePCWrapper)gCHandle.Target;
    }

    [SecuritySafeCritical]
    internal static unsafe ApiSignaturePCWrapper GetSignatureWrapperAlt(SignatureWrapperHandle* handle)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)handle);
        return (ApiSignaturePCWrapper)gCHandle.Target;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe SignatureWrapperHandle* SetSignatureWrapperTarget(SignatureWrapperHandle* handle, ApiSignaturePCWrapper t)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)handle);
        gCHandle.Target = t;
        return handle;
    }

    /// <summary>
    /// Frees the handle and zeroes the slot. A further use of the slot then fails, because a zero
    /// value cannot be converted back to a handle.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeSignatureWrapper(SignatureWrapperHandle* handle)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)handle);
        gCHandle.Free();
        *(int*)handle = 0;
    }

    /// <summary>
    /// GCHandle.Alloc(null) gives a normal handle with no target, so the slot is usable before any
    /// wrapper is set.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe SignatureWrapperHandle* AllocateSignatureWrapper(SignatureWrapperHandle* handle)
    {
        IntPtr value = (IntPtr)GCHandle.Alloc(null);
        *(int*)handle = (int)(void*)value;
        return handle;
    }

    /// <summary>
    /// The owner pointer is stored at 4 of the crypt object.
    /// </summary>
    internal static unsafe int SetCryptHandle(MyCrypt* crypt, ObjectHandle* newObj)
    {
        *(ObjectHandle**)((byte*)crypt + 4) = newObj;
        return 0;
    }

    internal static unsafe int GetCryptText(MyCrypt* crypt, ref string text)
    {
        // Reads the terminated ANSI string at offset 12, decoded with the system default code
        // page.
        text = new string((sbyte*)((byte*)crypt + 12));
        return 0;
    }

    internal static unsafe int ResetCrypt(MyCrypt* crypt)
    {
        return 0;
    }

    /// <summary>
    /// Stores the pointer at 528 and the length at 532. The data is not copied, so the caller's
    /// buffer must outlive its use.
    /// </summary>
    internal static unsafe int SetBufferData(MyCrypt* crypt, sbyte* data, int* length)
    {
        *(sbyte**)((byte*)crypt + 528) = data;
        *(int*)((byte*)crypt + 532) = *length;
        return 0;
    }

    /// <summary>
    /// Always reports 1.
    /// </summary>
    internal static unsafe int GetBufferFlag(MyCrypt* crypt, short* flag)
    {
        *flag = 1;
        return 0;
    }

    /// <summary>
    /// Reads the pointer at 536 and the length at 548. SetBufferData writes the pair at 528 and
    /// 532.
    /// </summary>
    internal static unsafe int GetBufferData(MyCrypt* crypt, sbyte** data, int* length)
    {
        *data = *(sbyte**)((byte*)crypt + 536);
        *length = *(int*)((byte*)crypt + 548);
        return 0;
    }

    internal static unsafe int DisposeStream(MyCrypt* crypt, sbyte* data)
    {
        IDisposable disposable = (object)GetByteArrayAlt((ByteArrayHandle*)((byte*)crypt + 544)) as IDisposable;
        if (disposable != null)
        {
            disposable.Dispose();
        }

        return 0;
    }

    /// <summary>
    /// Disposes the target held at 524 only when it implements IDisposable. A null target does
    /// nothing.
    /// </summary>
    internal static unsafe int DisposeStreamAlt(MyCrypt* crypt)
    {
        IDisposable disposable = (object)GetCallbackTargetAlt((CallbackHandle*)((byte*)crypt + 524)) as IDisposable;
        if (disposable != null)
        {
            disposable.Dispose();
        }

        return 0;
    }

    internal static unsafe int NoOpCrypt(MyCrypt* crypt)
    {
        return 0;
    }

    /// <summary>
    /// These handles follow the same pattern as the signature wrapper slot. Allocate stores a
    /// normal handle with no target, Set replaces the target, and Free frees the handle and zeroes
    /// the slot.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeCallbackHandle(EventHandleSlot* handle)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)handle);
        gCHandle.Free();
        *(int*)handle = 0;
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe EventHandleSlot* AllocateCallbackHandle(EventHandleSlot* handle)
    {
        IntPtr value = (IntPtr)GCHandle.Alloc(null);
        *(int*)handle = (int)(void*)value;
        return handle;
    }

    [SecuritySafeCritical]
    internal static unsafe RijndaelCipher GetCallbackTarget(CallbackHandle* handle)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)handle);
        return (RijndaelCipher)gCHandle.Target;
    }

    [SecuritySafeCritical]
    internal static unsafe RijndaelCipher GetCallbackTargetAlt(CallbackHandle* handle)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)handle);
        return (RijndaelCipher)gCHandle.Target;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe CallbackHandle* SetCallbackTarget(CallbackHandle* handle, RijndaelCipher t)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)handle);
        gCHandle.Target = t;
        return handle;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeCallbackTarget(CallbackHandle* handle)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)handle);
        gCHandle.Free();
        *(int*)handle = 0;
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe CallbackHandle* AllocateCallbackTarget(CallbackHandle* handle)
    {
        IntPtr value = (IntPtr)GCHandle.Alloc(null);
        *(int*)handle = (int)(void*)value;
        return handle;
    }

    [SecuritySafeCritical]
    internal static unsafe byte[] GetByteArray(ByteArrayHandle* handle)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)handle);
        return (byte[])gCHandle.Target;
    }

    [SecuritySafeCritical]
    internal static unsafe byte[] GetByteArrayAlt(ByteArrayHandle* handle)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)handle);
        return (byte[])gCHandle.Target;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe ByteArrayHandle* SetByteArray(ByteArrayHandle* handle, byte[] t)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)handle);
        gCHandle.Target = t;
        return handle;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeByteArrayHandle(ByteArrayHandle* handle)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)handle);
        gCHandle.Free();
        *(int*)handle = 0;
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe ByteArrayHandle* AllocateByteArrayHandle(ByteArrayHandle* handle)
    {
        IntPtr value = (IntPtr)GCHandle.Alloc(null);
        *(int*)handle = (int)(void*)value;
        return handle;
    }

    [SecuritySafeCritical]
    internal static unsafe string GetStringTarget(StringHandle* handle)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)handle);
        return (string)gCHandle.Target;
    }

    [SecuritySafeCritical]
    internal static unsafe string GetStringTargetAlt(StringHandle* handle)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)handle);
        return (string)gCHandle.Target;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeStringHandle(StringHandle* handle)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)handle);
        gCHandle.Free();
        *(int*)handle = 0;
    }

    internal static unsafe int ReadUShort(q7* value)
    {
        return *(ushort*)value;
    }

    /// <summary>
    /// The length comes from strlen, so donnees must be terminated and is hashed only up to its
    /// first zero byte.
    /// </summary>
    internal static unsafe int SignData(q7* context, sbyte* donnees, sbyte* condensat, sbyte* signature)
    {
        return ApiSIGNGetCondensatEtSignature(donnees, strlen(donnees), condensat, signature);
    }

    /// <summary>
    /// Byte counters sit at 0 and 4, the five-word state at 8, and the 64-byte block buffer at 28.
    /// sha1_process and ApiSIGNGetCondensatEtSignature read the state at the same offset. The
    /// initial words are the SHA-1 starting values.
    /// </summary>
    internal static unsafe void sha1_starts(Sha1Context* ctx)
    {
        uint* total = (uint*)ctx;
        total[0] = 0u;
        total[1] = 0u;
        uint* state = (uint*)((byte*)ctx + 8);
        state[0] = 0x67452301u;
        state[1] = 0xEFCDAB89u;
        state[2] = 0x98BADCFEu;
        state[3] = 0x10325476u;
        state[4] = 0xC3D2E1F0u;
    }

    internal static unsafe void sha1_update(Sha1Context* ctx, byte* input, uint length)
    {
        // An empty input returns before the counters change.
        if (length == 0u)
        {
            return;
        }

        uint* total = (uint*)ctx;
        byte* buffer = (byte*)ctx + 28;
        uint left = total[0] & 63u;
        uint fill = 64u - left;
        // The byte count is 64 bits held in two words, and a wrap of the low word carries.
        // 0xFFFFFFF0 plus 0x20 leaves 0x10, which is below 0x20, so the high word is incremented.
        total[0] += length;
        if (total[0] < length)
        {
            total[1]++;
        }

        // A partly filled block is completed first. With 10 bytes buffered and 100 arriving, 54
        // fill the block and the remaining 46 are buffered.
        if (left != 0u && length >= fill)
        {
            memcpy(buffer + left, input, fill);
            sha1_process(ctx, buffer);
            length -= fill;
            input += fill;
            left = 0u;
        }

        // Whole blocks are hashed straight from the input without being copied.
        while (length >= 64u)
        {
            sha1_process(ctx, input);
            length -= 64u;
            input += 64;
        }

        if (length != 0u)
        {
            memcpy(buffer + left, input, length);
        }
    }

    /// <summary>
    /// Turns pairs of hex digits into bytes: "4A2F" gives 0x4A and 0x2F with datalen 2. A trailing
    /// odd digit is ignored. resultat needs half the input length plus a terminator.
    /// </summary>
    internal static unsafe void Decimalise(byte* data, sbyte* resultat, int* datalen)
    {
        int count = 0;
        for (int index = 0; index + 1 < strlen((sbyte*)data); index += 2)
        {
            MySignHexToChar(data[index], data[index + 1], resultat + count);
            count++;
        }

        resultat[count] = 0;
        *datalen = count;
    }

    /// <summary>
    /// Writes two uppercase hex characters and no terminator: 0x3C gives "3C".
    /// </summary>
    internal static unsafe void MySignCharToHex(byte c, sbyte* resultat)
    {
        byte nibble = (byte)(c >> 4);
        for (int index = 0; index <= 1; index++)
        {
            resultat[index] = (sbyte)(nibble >= 10 ? nibble + 55 : nibble + 48);
            nibble = (byte)(c & 15);
        }
    }

    /// <summary>
    /// Only 0-9 and A-F map to their values. "FF" gives 255, stored as -1 in the sbyte.
    /// </summary>
    internal static unsafe void MySignHexToChar(byte H, byte L, sbyte* c)
    {
        byte digit = H >= 65 ? (byte)(H - 55) : (byte)(H - 48);
        *c = (sbyte)(digit * 16);
        digit = L >= 65 ? (byte)(L - 55) : (byte)(L - 48);
        *c = (sbyte)(*c + digit);
    }

    private static unsafe bool MatchesAt(sbyte* text, int position, sbyte* pattern, int patternLength)
    {
        for (int index = 0; index < patternLength; index++)
        {
            if ((byte)text[position + index] != (byte)pattern[index])
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Searches backwards from startpos, pulled back to SourceLen minus the pattern length when
    /// larger. In "abcabc", "bc" from 10 starts at 4 and is found there. From 3 it is found at 1.
    /// Returns -1 when there is no match.
    /// </summary>
    internal static unsafe int ApiFindFromPosEnd(sbyte* texte, uint SourceLen, uint startpos, sbyte* stringtofind)
    {
        int found = -1;
        int findLength = (int)strlen(stringtofind);
        int start = (int)startpos;
        if ((uint)start > (uint)((int)SourceLen - findLength))
        {
            start = (int)SourceLen - findLength;
        }

        for (int position = start; position >= 0; position--)
        {
            if (MatchesAt(texte, position, stringtofind, findLength))
            {
                found = position;
                break;
            }
        }

        return found;
    }

    /// <summary>
    /// Searches forwards, and the last position tried is SourceLen minus the pattern length. In
    /// "abcabc", "bc" from 2 is found at 4. Returns -1 when there is no match.
    /// </summary>
    internal static unsafe int ApiFindFromPos(sbyte* texte, uint SourceLen, uint startpos, sbyte* stringtofind)
    {
        int found = -1;
        int findLength = (int)strlen(stringtofind);
        int end = (int)SourceLen - findLength + 1;
        for (int position = (int)startpos; position < end; position++)
        {
            if (MatchesAt(texte, position, stringtofind, findLength))
            {
                found = position;
                break;
            }
        }

        return found;
    }

    /// <summary>
    /// Copies len bytes forward and adds no terminator.
    /// </summary>
    internal static unsafe void ApiCharMove(sbyte* texte, sbyte* resultat, uint startpos, uint len)
    {
        for (uint index = 0u; index < len; index++)
        {
            resultat[index] = texte[index + startpos];
        }
    }

    /// <summary>
    /// Only space, CR and LF count. Tabs are kept.
    /// </summary>
    private static bool IsTrimmed(sbyte character)
    {
        return character == 32 || character == 13 || character == 10;
    }

    /// <summary>
    /// Trims spaces, CR and LF at both ends, so "  ab \r\n" becomes "ab". resultat must hold the
    /// whole input plus a terminator.
    /// </summary>
    internal static unsafe void ApiTrimBoth(sbyte* chaine, sbyte* resultat)
    {
        int length = (int)strlen(chaine);
        resultat[0] = 0;
        for (int index = 0; index < length; index++)
        {
            if (!IsTrimmed(chaine[index]))
            {
                length -= index;
                ApiCharMove(chaine, resultat, (uint)index, (uint)length);
                resultat[length] = 0;
                break;
            }
        }

        for (int index = length - 1; index > 0; index--)
        {
            if (!IsTrimmed(resultat[index]))
            {
                break;
            }

            resultat[index] = 0;
        }
    }

    /// <summary>
    /// Builds the text the condensat is hashed from. Leading spaces, CRs and LFs are dropped. CR LF
    /// collapses to CR, while a lone LF is kept.
    /// </summary>
    internal static unsafe int ApiSIGNFiltrerTexteMode0(sbyte* texte, uint SourceLen, sbyte* resulttexte, uint* resulttextelen)
    {
        uint count = 0u;
        bool started = false;
        for (uint index = 0u; index < SourceLen; index++)
        {
            byte current = (byte)texte[index];
            if (!started && (current == 32 || current == 13 || current == 10))
            {
                continue;
            }

            started = true;
            if (current == 10 || current == 13)
            {
                if (current == 10 && index > 0u && (byte)texte[index - 1u] == 13)
                {
                    continue;
                }

                resulttexte[count++] = texte[index];
            }
            else if (current > 127 && current != 233 && current != 232 && current != 224 && current != 231 && current != 249)
            {
                // Bytes above 127 become 0xFF, except the five values listed, which pass through
                // unchanged.
                resulttexte[count++] = -1;
            }
            else
            {
                resulttexte[count++] = texte[index];
            }
        }

        // Trailing spaces and CRs are cut, but an LF is kept. Example: "  Hi\r\n \r\n" first
        // becomes "Hi\r \r", then "Hi" with length 2.
        for (int index = (int)count - 1; index >= 0; index--)
        {
            byte current = (byte)resulttexte[index];
            if (current != 32 && current != 13)
            {
                break;
            }

            count--;
        }

        // For empty input no terminator is written and the length is 0. Otherwise resulttexte
        // needs SourceLen + 1 bytes, since the count never exceeds SourceLen.
        if (SourceLen > 0u)
        {
            resulttexte[count] = 0;
        }

        *resulttextelen = count;
        return 0;
    }

    internal static void ThrowNestedException(Exception innerException, Exception nestedException)
    {
        throw new NestedCryptoException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
    }

    internal static void ThrowModuleLoadException(string errorMessage)
    {
        throw new CryptoExceptionBase(errorMessage);
    }

    internal static void ThrowModuleLoadException(string errorMessage, Exception innerException)
    {
        throw new CryptoExceptionBase(errorMessage, innerException);
    }

    internal static void RegisterUnloadHandler(EventHandler handler)
    {
        ModuleUnload.Instance.Register(handler);
    }

    [SecuritySafeCritical]
    internal static unsafe Guid ToGuid(qF* guid)
    {
        // Reads the first 16 bytes as a uint and two ushorts in host byte order, followed by eight
        // single bytes. This is the field order of a Windows GUID.
        byte* bytes = (byte*)guid;
        return new Guid(*(uint*)bytes, *(ushort*)(bytes + 4), *(ushort*)(bytes + 6), bytes[8], bytes[9], bytes[10], bytes[11], bytes[12], bytes[13], bytes[14], bytes[15]);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool __scrt_is_safe_for_managed_code()
    {
        // The starting value uint.MaxValue counts as safe. Only reasons 0 and 1 do not.
        return __scrt_native_dllmain_reason > 1u;
    }

    [SecuritySafeCritical]
    internal static unsafe int ReturnZeroCookie(void* cookie)
    {
        GC.KeepAlive(int.MaxValue);
        return 0;
    }

    [SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNativeStartupActive()
    {
        // rl sets ig and io, so this becomes false once LoadModule succeeds. ro and ExitCallback
        // clear those flags again.
        return (pw() && !ig) || (px() && !io && __scrt_current_native_startup_state == default(bg));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsReady()
    {
        return ic;
    }

    internal static void ResetCounter()
    {
        ExitRegistered = 0;
    }

    internal static void ResetGuard()
    {
        ShutdownStarted = 0;
    }

    internal static void ClearFlag()
    {
        IsInitialized = false;
    }

    internal static void ResetImHandle()
    {
        QuaternaryHandle = default(NativeHandle);
    }

    internal static void ResetIlHandle()
    {
        TertiaryHandle = default(NativeHandle);
    }

    internal static void ResetHyHandle()
    {
        PrimaryHandle = default(NativeHandle);
    }

    internal static void ResetIbHandle()
    {
        SecondaryHandle = default(NativeHandle);
    }

    [SecuritySafeCritical]
    internal static unsafe void FailDefaultAppDomainInit(bk* state)
    {
        // The message is stored before qb runs. qb then sets ic, which IsReady reports.
        SetStringTarget((StringHandle*)state, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        qb();
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FailUnloadRegistration(bk* state)
    {
        // The message is set before registering, so a failure during registration is reported with
        // it.
        SetStringTarget((StringHandle*)state, "The C++ module failed to load during registration for the unload events.\n");
        RegisterUnloadHandler(OnProcessExit);
    }

    [SecurityCritical]
    internal static void RunAppExit()
    {
        // Runs the app-domain exit list, newest entry first.
        _app_exit_callback();
    }

    [SecurityCritical]
    internal static unsafe int ExitCallback(void* cookie)
    {
        // The per-process list runs before _cexit. The C runtime shutdown and the state reset
        // happen only when ik is set.
        _exit_callback();
        ig = false;
        if (ik)
        {
            _cexit();
            __scrt_current_native_startup_state = default(bg);
            ik = false;
        }

        io = false;
        return 0;
    }

    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    [PrePrepareMethod]
    internal static void OnProcessExit(object sender, EventArgs e)
    {
        // Exchange lets only the first caller through, even if the handler is raised more than
        // once. ro clears the flags only when the ih count reaches 0.
        if (ExitRegistered != 0 && Interlocked.Exchange(ref ShutdownStarted, 1) == 0)
        {
            bool last = Interlocked.Decrement(ref ih) == 0;
            RunAppExit();
            if (last)
            {
                ro();
            }
        }
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static unsafe void ReleaseOnFailure(bk* state, Exception innerException)
    {
        try
        {
            // A failure while unwinding is thrown together with the original exception, so neither
            // is lost.
            bool last = Interlocked.Decrement(ref ih) == 0;
            RunAppExit();
            if (last)
            {
                ro();
            }
        }
        catch (Exception nestedException)
        {
            ThrowNestedException(innerException, nestedException);
        }
    }

    [SecurityCritical]
    internal static unsafe bk* CreateStringHandle(bk* state)
    {
        AllocStringHandle((StringHandle*)state);
        return state;
    }

    [SecurityCritical]
    internal static unsafe void FreeStringHandleAlt(bk* state)
    {
        FreeStringHandle((StringHandle*)state);
    }

    [DebuggerStepThrough]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    internal static unsafe void LoadModule(bk* state)
    {
        // state must hold a handle from CreateStringHandle. The message set first is what the
        // caller receives if any later step throws.
        bool flag = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            SetStringTarget((StringHandle*)state, "The C++ module failed to load.\n");
            // The increment sits in the finally of an empty try inside a constrained region, so
            // nothing can interrupt it between the increment and flag = true. flag then tells
            // whether ih must be given back.
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                Interlocked.Increment(ref ih);
                flag = true;
            }

            rl(state);
        }
        catch (Exception innerException)
        {
            // Only a load that was counted is undone.
            if (flag)
            {
                ReleaseOnFailure(state, innerException);
            }

            // Rethrown with the message held in state and the original as inner exception.
            ThrowModuleLoadException(GetStringTargetAlt((StringHandle*)state), innerException);
        }
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe StringHandle* SetStringTarget(StringHandle* handle, string t)
    {
        IntPtr target = new IntPtr(*(int*)handle);
        GCHandle gCHandle = (GCHandle)target;
        gCHandle.Target = t;
        return handle;
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe StringHandle* AllocStringHandle(StringHandle* handle)
    {
        IntPtr value = (IntPtr)GCHandle.Alloc(null);
        *(int*)handle = (int)(void*)value;
        return handle;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe ValueType GetManagedValue()
    {
        // Returns the GCHandle itself, boxed, not its target. Returns null when no handle is
        // stored.
        if (ManagedValueHandle != null)
        {
            IntPtr intPtr = new IntPtr(ManagedValueHandle);
            return GCHandle.FromIntPtr(intPtr);
        }

        return default(ValueType);
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void SetManagedValue(object value)
    {
        ManagedValueHandle = null;
        ry(value);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static bool HasNativeState()
    {
        return rz() != null;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void IncrementStartup()
    {
        // The first call creates a placeholder object and starts the depth from 0, and later calls
        // only add to it. Two calls give depth 2, and two DecrementStartup calls then free the
        // handle.
        if (!HasNativeState())
        {
            SetManagedValue(new object());
            NativeStartupDepth = 0;
        }

        NativeStartupDepth = NativeStartupDepth + 1;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void DecrementStartup()
    {
        NativeStartupDepth = NativeStartupDepth - 1;
        // At depth 0 the handle is freed, so the next IncrementStartup creates a new placeholder.
        if (NativeStartupDepth == 0)
        {
            sa();
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static bool TryStartup()
    {
        IncrementStartup();
        return HasNativeState();
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void EndStartup()
    {
        DecrementStartup();
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe int _initatexit_m()
    {
        int result = 0;
        if (TryStartup())
        {
            // 128 bytes for ja = 32 entries of 4 bytes each. Begin equals end, so the list starts
            // empty. Returns 1 only when startup succeeded.
            IntPtr intPtr = Marshal.AllocHGlobal(128);
            iz = (delegate*<void>*)EncodePointer(intPtr.ToPointer());
            jd = iz;
            ja = 32u;
            result = 1;
        }

        return result;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe int _initatexit_app_domain()
    {
        if (TryStartup())
        {
            // Same layout for the app-domain list, but this method returns 1 in every case.
            IntPtr intPtr = Marshal.AllocHGlobal(128);
            __onexitbegin_app_domain = (delegate*<void>*)EncodePointer(intPtr.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32u;
        }

        return 1;
    }

    [DebuggerStepThrough]
    internal static ModuleHandle GetModuleHandle()
    {
        return typeof(br).Module.ModuleHandle;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
    {
        ModuleHandle moduleHandle = GetModuleHandle();
        // The argument carries a metadata method token, not an address. The token is resolved in
        // the module that holds br, and its native entry point is returned.
        IntPtr value = moduleHandle.ResolveMethodHandle((int)methodToken).GetFunctionPointer();
        return (delegate*<void*>)value.ToPointer();
    }
}
