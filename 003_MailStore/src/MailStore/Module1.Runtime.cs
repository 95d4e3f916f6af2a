using System;
using System.Collections;
using System.Runtime.InteropServices;
using MailStore;

// The module's own functions its bodies call: the mail session's settings, ApiSIGN's SHA-1, and the C++/CLI start-up state.
// MailSession strings: 64 private-key password, 128 key folder, 388 Apicrypt folder, 648 user key, 712 user key text,
// 776 string value, 1036 and 1296 named strings.
internal partial class Module1
{
    /// <summary>
    /// Equals the end of the last string field: 1296 + 260 = 1556.
    /// </summary>
    internal const uint MailSessionSize = 1556u;
    internal static uint __scrt_native_dllmain_reason = uint.MaxValue;
    internal static bg __scrt_current_native_startup_state;
    internal static bool ig, io, ik, ic;
    internal static int ih;
    internal static unsafe delegate*<void>* iz, jd;
    internal static uint ja;

    /// <summary>
    /// Copies at most size - 1 bytes and always writes a terminator in the last byte, so a longer
    /// text is cut short instead of running into the next field. Always returns 0.
    /// </summary>
    static unsafe int Copy(MailSession* session, int offset, int size, sbyte* text)
    {
        sbyte* field = (sbyte*)session + offset;
        strncpy(field, text, (uint)(size - 1));
        field[size - 1] = 0;
        return 0;
    }

    internal static unsafe int nj(MailSession* session, sbyte* password) => Copy(session, 64, 64, password);
    internal static unsafe int nk(MailSession* session, sbyte* folder) => Copy(session, 128, 260, folder);
    internal static unsafe int nl(MailSession* session, sbyte* folder) => Copy(session, 388, 260, folder);
    internal static unsafe int nm(MailSession* session, sbyte* key) => Copy(session, 648, 64, key);
    internal static unsafe int nn(MailSession* session, sbyte* key) => Copy(session, 712, 64, key);
    internal static unsafe int np(MailSession* session, sbyte* value) => Copy(session, 776, 260, value);
    internal static unsafe int nt(MailSession* session, sbyte* value) => Copy(session, 1036, 260, value);
    internal static unsafe int nu(MailSession* session, sbyte* value) => Copy(session, 1296, 260, value);

    // Recipients of the session's mail: To, CC and BCC addresses.
    internal static unsafe int nr(MailSession* session, ref ArrayList recipients)
    {
        Email* mail = *(Email**)((byte*)session + 16);
        if (mail == null) return -1;
        EmailCore core = E(mail);
        // An empty CC or BCC leaves empty pieces, which the length check drops. Duplicates are
        // kept, and the list is appended to, not cleared.
        foreach (string address in (core.To + "," + core.CC + "," + core.BCC).Split(',', ';'))
            if (address.Trim().Length > 0) recipients.Add(address.Trim());
        return 0;
    }

    static uint Rol(uint x, int n) => (x << n) | (x >> (32 - n));

    internal static unsafe void sha1_process(Sha1Context* ctx, byte* data)
    {
        uint* state = (uint*)((byte*)ctx + 8);
        uint* w = stackalloc uint[80];
        // Each word is read big-endian from four input bytes.
        for (int i = 0; i < 16; i++) w[i] = (uint)(data[4 * i] << 24 | data[4 * i + 1] << 16 | data[4 * i + 2] << 8 | data[4 * i + 3]);
        for (int i = 16; i < 80; i++) w[i] = Rol(w[i - 3] ^ w[i - 8] ^ w[i - 14] ^ w[i - 16], 1);
        uint a = state[0], b = state[1], c = state[2], d = state[3], e = state[4];
        for (int i = 0; i < 80; i++)
        {
            uint f = i < 20 ? ((b & c) | (~b & d)) + 0x5A827999u : i < 40 ? (b ^ c ^ d) + 0x6ED9EBA1u : i < 60 ? ((b & c) | (b & d) | (c & d)) + 0x8F1BBCDCu : (b ^ c ^ d) + 0xCA62C1D6u;
            uint t = Rol(a, 5) + f + e + w[i];
            e = d; d = c; c = Rol(b, 30); b = a; a = t;
        }
        // The block's result is added to the running state, not written over it.
        state[0] += a; state[1] += b; state[2] += c; state[3] += d; state[4] += e;
    }

    // ApiSIGN: the condensat is the SHA-1 (hex) of the text canonicalised by ApiSIGNFiltrerTexteMode0; the signature
    // is made by the CPS card (ApiSignaturePC), not here: it is left empty.
    internal static unsafe int ApiSIGNGetCondensatEtSignature(sbyte* donnees, uint length, sbyte* condensat, sbyte* signature)
    {
        // One byte more than the input, because the filter writes a terminator after at most
        // length bytes.
        sbyte* text = (sbyte*)malloc(length + 1u);
        uint textLength;
        ApiSIGNFiltrerTexteMode0(donnees, length, text, &textLength);
        Sha1Context ctx;
        sha1_starts(&ctx);
        sha1_update(&ctx, (byte*)text, textLength);
        // Freeing here is possible because sha1_update has already copied any partial block into
        // the context.
        free(text);
        // Bit length of the filtered text, taken before any padding is fed in.
        ulong bits = (ulong)textLength << 3;
        byte* pad = stackalloc byte[72];
        pad[0] = 0x80;
        uint used = textLength & 63u;
        // Pads to 56 mod 64 so that the 8-byte length ends a block. With 10 bytes, 46 pad bytes
        // reach 56; with 60 bytes, 60 pad bytes reach 120. At most 64 pad bytes are fed, which
        // fits the 72-byte buffer.
        sha1_update(&ctx, pad, used < 56u ? 56u - used : 120u - used);
        // The pad buffer is reused for the length, most significant byte first.
        for (int i = 0; i < 8; i++) pad[i] = (byte)(bits >> (56 - 8 * i));
        sha1_update(&ctx, pad, 8u);
        uint* state = (uint*)((byte*)&ctx + 8);
        // 20 digest bytes give 40 uppercase hex characters, so condensat needs 41 bytes including
        // the terminator.
        for (int i = 0; i < 20; i++) MySignCharToHex((byte)(state[i / 4] >> (24 - 8 * (i % 4))), condensat + 2 * i);
        condensat[40] = 0;
        signature[0] = 0;
        return 0;
    }

    // C++/CLI start-up: per-process (managed) initializers and native ones; this module registers its exit lists only.
    internal static unsafe bool pw() => iz != null;
    internal static bool px() => __scrt_native_dllmain_reason != uint.MaxValue;
    internal static void qb() => ic = true;
    /// <summary>
    /// Registers OnProcessExit so the app-domain exit list runs at unload.
    /// </summary>
    internal static unsafe void rl(bk* state) { ig = io = ic = true; RegisterUnloadHandler(OnProcessExit); }
    internal static void ro() => ic = ig = io = false;
    /// <summary>
    /// A normal handle keeps value alive until sa frees it.
    /// </summary>
    internal static unsafe void ry(object value) => ManagedValueHandle = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
    internal static unsafe object rz() => ManagedValueHandle == null ? null : GCHandle.FromIntPtr(new IntPtr(ManagedValueHandle)).Target;

    internal static unsafe void sa()
    {
        // The null check makes a second call do nothing.
        if (ManagedValueHandle != null) GCHandle.FromIntPtr(new IntPtr(ManagedValueHandle)).Free();
        ManagedValueHandle = null;
    }

    internal static unsafe void _app_exit_callback() => RunExitList(__onexitbegin_app_domain, ref __onexitend_app_domain);
    internal static unsafe void _exit_callback() => RunExitList(iz, ref jd);

    /// <summary>
    /// Runs entries newest first. end moves down as each one runs, so every entry runs once and a
    /// second call finds the list empty.
    /// </summary>
    static unsafe void RunExitList(delegate*<void>* begin, ref delegate*<void>* end)
    {
        while (begin != null && end > begin) (*--end)();
    }
}
