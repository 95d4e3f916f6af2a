using System;
using System.Runtime.InteropServices;
using System.Text;
using CryptoSupport;
using MailStore;

// The module's functions under the short names the wrappers (EmailWrapper, MailGestWrapper) call (Module1.cs declares them under long names, without body).
// A native Email, MailGest or MailPart holds a handle to the C# object doing the work (EmailCore, MailGestCore, MailPartCore).
internal partial class Module1
{
    /// <summary>
    /// The normal handle keeps the object alive until Drop, whatever the native side does with the
    /// pointer.
    /// </summary>
    static IntPtr Hold(object o) => GCHandle.ToIntPtr(GCHandle.Alloc(o));

    static void Drop(ref IntPtr h)
    {
        // Zeroing makes a second Drop do nothing, and E, G or P on a dropped handle fails.
        if (h != IntPtr.Zero) GCHandle.FromIntPtr(h).Free();
        h = IntPtr.Zero;
    }

    internal static unsafe EmailCore E(Email* p) => (EmailCore)GCHandle.FromIntPtr(p->Obj).Target;
    internal static unsafe MailGestCore G(MailGest* p) => (MailGestCore)GCHandle.FromIntPtr(p->Obj).Target;
    internal static unsafe MailPartCore P(MailPart* p) => (MailPartCore)GCHandle.FromIntPtr(p->Obj).Target;
    internal static unsafe string S(sbyte* p) => p == null ? null : Marshal.PtrToStringAnsi((IntPtr)p);

    /// <summary>
    /// Reads UTF-8 up to the NUL. p must not be null, unlike with S.
    /// </summary>
    internal static unsafe string S8(sbyte* p)
    {
        int n = 0;
        while (p[n] != 0) n++;
        return Encoding.UTF8.GetString((byte*)p, n);
    }

    // The getters of MailGest hand out a new native Email holding a copy, owned by the wrapper.
    internal static unsafe Email* NewEmail(EmailCore mail)
    {
        if (mail == null) return null;
        Email* p = (Email*)@new(12752u);
        p->Id = mail.Id;
        // The caller gets a copy, so its changes never reach the entry held by the store. The
        // native block belongs to the caller.
        p->Obj = Hold(mail.Copy());
        return p;
    }

    /// <summary>
    /// When the mail is missing, or its content must be loaded and loading fails, the result is
    /// null.
    /// </summary>
    static unsafe Email* Out(MailGestCore g, EmailCore mail, short load) => mail == null || (load != 0 && g.LoadContent(mail) != 0) ? null : NewEmail(mail);

    static unsafe int Set(Email* p, sbyte* v, Action<EmailCore, string> set)
    {
        set(E(p), S(v) ?? "");
        return 0;
    }

    internal static unsafe Email* ug(Email* p, Email* src)
    {
        EmailCore mail = E(src).Copy();
        p->Id = mail.Id;
        p->Obj = Hold(mail);
        return p;
    }

    internal static unsafe Email* ug(Email* p)
    {
        EmailCore mail = new EmailCore();
        p->Id = mail.Id;
        p->Obj = Hold(mail);
        return p;
    }

    internal static unsafe void uh(Email* p) => Drop(ref p->Obj);
    internal static unsafe int uo(Email* p, OutputCharsetOptions.Charset charset) { E(p).Utf8 = charset == OutputCharsetOptions.Charset.UTF8; return 0; }
    internal static unsafe int sx(Email* p, sbyte* eml, int length) => eml == null ? -1 : E(p).Parse(S(eml));
    /// <summary>
    /// Exactly length bytes are read, so the data may hold NULs. The other parsers stop at the
    /// first NUL.
    /// </summary>
    internal static unsafe int ui(Email* p, sbyte* data, int length) => data == null ? -1 : E(p).ParseCrypted(Marshal.PtrToStringAnsi((IntPtr)data, length));
    /// <summary>
    /// The handle and Id are kept and only the target is replaced, so the native Obj stays valid.
    /// </summary>
    internal static unsafe int uj(Email* p) { GCHandle h = GCHandle.FromIntPtr(p->Obj); h.Target = new EmailCore { Id = p->Id }; return 0; }
    internal static unsafe int sz(Email* p) { EmailCore mail = E(p); mail.Parts.Clear(); mail.Eml = null; return 0; }
    /// <summary>
    /// The size is in UTF-8 bytes, not characters.
    /// </summary>
    internal static unsafe int uk(Email* p, int version) => Encoding.UTF8.GetByteCount(E(p).Toc(version));
    internal static unsafe int un(Email* p, sbyte* entry, sbyte* folder, sbyte* file, int version) => E(p).FromToc(S(entry), S(folder), S(file), version);
    internal static unsafe int wl(Email* p, sbyte* v) => Set(p, v, (m, s) => m.IDUnique = s);
    internal static unsafe int vr(Email* p, sbyte* v) => Set(p, v, (m, s) => m.From = s);
    internal static unsafe int vs(Email* p, sbyte* v) => Set(p, v, (m, s) => m.ReplyTo = s);
    internal static unsafe int vt(Email* p, sbyte* v) => Set(p, v, (m, s) => m.To = s);
    internal static unsafe int vu(Email* p, sbyte* v) => Set(p, v, (m, s) => m.CC = s);
    internal static unsafe int vv(Email* p, sbyte* v) => Set(p, v, (m, s) => m.BCC = s);
    internal static unsafe int vw(Email* p, sbyte* v) => Set(p, v, (m, s) => m.Subject = s);
    internal static unsafe int vx(Email* p, sbyte* v) => Set(p, v, (m, s) => m.Date = s);
    internal static unsafe int ta(Email* p, sbyte* v) => Set(p, v, (m, s) => m.MessageAccuse = s);
    internal static unsafe int wa(Email* p, sbyte* v) => Set(p, v, (m, s) => m.MessageUniqueID = s);
    internal static unsafe int tk(Email* p, short v) { E(p).EtatSignature = v; return 0; }
    internal static unsafe int vz(Email* p, short* v) { *v = E(p).EtatSignature; return 0; }
    internal static unsafe int uq(Email* p, int* v) { *v = E(p).MessageAccuse.Length; return 0; }
    internal static unsafe int uu(Email* p, CryptUtils* utils) { E(p).Crypt = (IntPtr)utils; return 0; }
    internal static unsafe int ur(Email* p, int v) { E(p).PosDebut = v; return 0; }
    internal static unsafe int us(Email* p, int v) { E(p).PosFin = v; return 0; }

    internal static unsafe int tt(Email* p, int index)
    {
        EmailCore mail = E(p);
        if (index < 0 || index >= mail.Parts.Count) return -1;
        mail.Parts.RemoveAt(index);
        mail.Touch();
        return 0;
    }

    internal static unsafe int uv(Email* p) { E(p).Unload(false); return 0; }
    internal static unsafe int uw(Email* p) { E(p).Unload(true); return 0; }
    /// <summary>
    /// A loaded mail counts its parts, and an unloaded one gives the stored count. wj does the same
    /// for attachments.
    /// </summary>
    internal static unsafe int td(Email* p, int* v) { EmailCore m = E(p); *v = m.Loaded ? m.Parts.Count : m.NbPart; return 0; }
    internal static unsafe int ve(Email* p, short* v) { *v = E(p).Hprim; return 0; }
    internal static unsafe int tb(Email* p, short* v) { *v = E(p).Type; return 0; }
    internal static unsafe int ua(Email* p, short v) { E(p).Type = v; return 0; }
    internal static unsafe int vo(Email* p, int* v) { *v = E(p).Status; return 0; }
    internal static unsafe int vp(Email* p, int v) { E(p).Status = v; return 0; }
    internal static unsafe int vq(Email* p, int version) => E(p).Encrypt(version);
    internal static unsafe int wj(Email* p, int* v) { EmailCore m = E(p); *v = m.Loaded ? m.Parts.FindAll(x => x.IsAttachment).Count : m.NbPj; return 0; }
    internal static unsafe int wb(Email* p, int* v) { *v = E(p).Size; return 0; }
    internal static unsafe int wk(Email* p) => E(p).Generate();
    internal static unsafe int tu(Email* p, int* v) { *v = E(p).OtherHeaders.Length; return 0; }
    internal static unsafe int tw(Email* p, int* v) { *v = E(p).Eml == null ? 0 : Encoding.UTF8.GetByteCount(E(p).Eml); return 0; }
    /// <summary>
    /// A copy is added, so the caller's part can be disposed afterwards.
    /// </summary>
    internal static unsafe int ts(Email* p, MailPart* part) { EmailCore m = E(p); m.Parts.Add(P(part).Copy()); m.Touch(); return 0; }

    internal static unsafe int tn(Email* p, int index, MailPart** part)
    {
        EmailCore mail = E(p);
        if (index < 0 || index >= mail.Parts.Count) return -1;
        *part = (MailPart*)@new(128u);
        (*part)->Obj = Hold(mail.Parts[index].Copy());
        return 0;
    }

    internal static unsafe MailGest* wm(MailGest* p) { p->Obj = Hold(new MailGestCore()); return p; }
    internal static unsafe void wn(MailGest* p) => Drop(ref p->Obj);
    internal static unsafe int wp(MailGest* p, sbyte on) { G(p).LogOn = on != 0; return 0; }
    internal static unsafe int wo(MailGest* p) { MailGestCore g = G(p); g.All.Clear(); g.Found.Clear(); return g.Refresh(); }
    internal static unsafe int wq(MailGest* p) => G(p).Save(false);
    internal static unsafe int wr(MailGest* p) => G(p).Save(false);
    internal static unsafe int xf(MailGest* p, short* version, short* crypt) { *version = MailGestCore.TocVersion; *crypt = G(p).CryptVersion; return 0; }
    internal static unsafe int ws(MailGest* p) => G(p).LoadToc();
    internal static unsafe int ww(MailGest* p, int index) { MailGestCore g = G(p); EmailCore m = g.At(g.All, index); return m == null ? g.Fail(2, "index") : g.LoadContent(m); }
    internal static unsafe int wz(MailGest* p, Email* mail, int* pos) { int at; int rc = G(p).Put(E(mail), out at); if (pos != null) *pos = at; return rc; }
    internal static unsafe int wz(MailGest* p, Email* mail) => wz(p, mail, null);
    internal static unsafe int xa(MailGest* p, Email* mail, sbyte* uid) => G(p).Update(E(mail), S(uid));
    internal static unsafe int xa(MailGest* p, Email* mail) => G(p).Update(E(mail), null);
    /// <summary>
    /// A length of 0 or less means no key. Otherwise the key is read up to its NUL and the length
    /// is only tested.
    /// </summary>
    internal static unsafe int wx(MailGest* p, sbyte* key, int length) { G(p).Key = length > 0 ? S(key) : null; return 0; }
    internal static unsafe int wy(MailGest* p, sbyte* key, int length) => G(p).Rekey(length > 0 ? S(key) : null);
    internal static unsafe int xi(MailGest* p) => G(p).Save(true);
    internal static unsafe int xj(MailGest* p, int* count) { *count = G(p).View.Count; return 0; }
    /// <summary>
    /// The folder is read as UTF-8 and the extension as ANSI.
    /// </summary>
    internal static unsafe int xt(MailGest* p, sbyte* folder, sbyte* ext) { MailGestCore g = G(p); g.BackupFolder = S8(folder); g.BackupExt = S(ext); return 0; }
    internal static unsafe int xk(MailGest* p, int index) { MailGestCore g = G(p); EmailCore m = g.At(g.View, index); if (m == null) return g.Fail(2, "index"); m.Unload(true); return 0; }
    internal static unsafe int xl(MailGest* p, sbyte* uid) { MailGestCore g = G(p); EmailCore m = g.ByUid(S(uid)); if (m == null) return g.Fail(2, "uid"); m.Unload(true); return 0; }
    internal static unsafe int xm(MailGest* p, sbyte* uid) { MailGestCore g = G(p); return g.Remove(g.ByUid(S(uid))); }
    internal static unsafe int xm(MailGest* p, uint index) { MailGestCore g = G(p); return g.Remove(g.At(g.View, (int)index)); }
    internal static unsafe int xn(MailGest* p, CryptUtils* utils) { G(p).Crypt = (IntPtr)utils; return 0; }
    internal static unsafe int xg(MailGest* p, CryptUtilsHandle* handle) { G(p).Crypt = handle == null ? IntPtr.Zero : (IntPtr)handle->Utils; return 0; }
    internal static unsafe int xo(MailGest* p) { MailGestCore g = G(p); g.UseFound = false; return g.Refresh(); }
    internal static unsafe int xp(MailGest* p) { MailGestCore g = G(p); g.UseFound = true; return g.Refresh(); }
    internal static unsafe int xq(MailGest* p, ApiMutex* global, ApiMutex* local) { MailGestCore g = G(p); g.GlobalMutex = global == null ? IntPtr.Zero : global->Lock; g.LocalMutex = local == null ? IntPtr.Zero : local->Lock; return 0; }
    internal static unsafe int wv(MailGest* p, sbyte* folder) { G(p).WorkFolder = S8(folder); return 0; }
    internal static unsafe int wt(MailGest* p, sbyte* name) { G(p).NomBal = S(name); return 0; }
    internal static unsafe int wu(MailGest* p, sbyte* name) { G(p).NomFichier = S8(name); return 0; }
    internal static unsafe Email* yb(MailGest* p) { MailGestCore g = G(p); g.Cursor = 0; return Out(g, g.At(g.View, 0), 0); }
    /// <summary>
    /// The cursor advances before the lookup, so past the end it keeps growing and Out gives null.
    /// </summary>
    internal static unsafe Email* yc(MailGest* p) { MailGestCore g = G(p); return Out(g, g.At(g.View, ++g.Cursor), 0); }
    /// <summary>
    /// On an empty view the cursor becomes -1.
    /// </summary>
    internal static unsafe Email* yd(MailGest* p) { MailGestCore g = G(p); g.Cursor = g.View.Count - 1; return Out(g, g.At(g.View, g.Cursor), 0); }
    internal static unsafe Email* xu(MailGest* p, int index, short load) { MailGestCore g = G(p); return Out(g, g.At(g.View, index), load); }
    internal static unsafe Email* xu(MailGest* p, int index) => xu(p, index, 1);
    /// <summary>
    /// With anyView 0, a mail outside the current view counts as missing.
    /// </summary>
    internal static unsafe Email* xw(MailGest* p, sbyte* uid, short load, short anyView) { MailGestCore g = G(p); EmailCore m = g.ByUid(S(uid)); return Out(g, anyView != 0 || g.View.Contains(m) ? m : null, load); }
    internal static unsafe Email* xx(MailGest* p, int index, short load) { MailGestCore g = G(p); return Out(g, g.At(g.All, index), load); }
    internal static unsafe Email* xx(MailGest* p, int index) => xx(p, index, 1);
    internal static unsafe Email* xy(MailGest* p, sbyte* uid) { MailGestCore g = G(p); return Out(g, g.ByUid(S(uid)), 1); }
    internal static unsafe int ya(MailGest* p, Email* mail) => G(p).LoadContent(E(mail));
    internal static unsafe int xr(MailGest* p, Email* mail, int* pos) { MailGestCore g = G(p); *pos = MailGestCore.IndexOf(g.View, E(mail).IDUnique); return *pos < 0 ? g.Fail(2, "position") : 0; }
    internal static unsafe int xs(MailGest* p, sbyte* uid, int* pos) { MailGestCore g = G(p); *pos = MailGestCore.IndexOf(g.View, S(uid)); return *pos < 0 ? g.Fail(2, "position") : 0; }
    /// <summary>
    /// Only orders -5 to 5 are taken. Others fail before the view is rebuilt.
    /// </summary>
    internal static unsafe int ye(MailGest* p, short order) { MailGestCore g = G(p); if (order < -5 || order > 5) return g.Fail(22, "tri"); g.SortOrder = order; return g.Refresh(); }
    internal static unsafe int yf(MailGest* p, short* order) { *order = G(p).SortOrder; return 0; }
    internal static unsafe int yg(MailGest* p, sbyte* text, int* count) { int n; int rc = G(p).Find(S(text), false, out n); *count = n; return rc; }
    internal static unsafe int yh(MailGest* p, sbyte* text, int* count) { int n; int rc = G(p).Find(S(text), true, out n); *count = n; return rc; }
    internal static unsafe int yi(MailGest* p, int* errno) { *errno = G(p).Errno; return 0; }

    internal static unsafe MailPart* sk(MailPart* p) { p->Obj = Hold(new MailPartCore()); return p; }
    internal static unsafe void sl(MailPart* p) => Drop(ref p->Obj);
    /// <summary>
    /// The part is reset in place, and the handle stays the one held by the native block.
    /// </summary>
    internal static unsafe int yy(MailPart* p) { GCHandle h = GCHandle.FromIntPtr(p->Obj); h.Target = new MailPartCore(); return 0; }
    internal static unsafe int so(MailPart* p, sbyte* v) { P(p).ContentType = S8(v); return 0; }
    /// <summary>
    /// The encoding is stored lower-case.
    /// </summary>
    internal static unsafe int sp(MailPart* p, sbyte* v) { P(p).ContentEncoding = S8(v).ToLowerInvariant(); return 0; }
    internal static unsafe int st(MailPart* p, sbyte* v) { P(p).FileName = S8(v); return 0; }
    internal static unsafe int su(MailPart* p, sbyte* v) { P(p).ContentDisposition = S8(v); return 0; }

    internal static unsafe int ss(MailPart* p, byte* data, int length)
    {
        // The data must hold length bytes. They are copied, so the caller's buffer is not kept.
        byte[] content = new byte[length];
        Marshal.Copy((IntPtr)data, content, 0, length);
        P(p).Content = content;
        return 0;
    }
}
