/*
 * Encrypts, signs, decrypts and checks signatures on a body held in akz and a header list held in
 * akn, calling the nsoftware.Sys.Internal.Public types for the cryptographic work. A caller loads
 * the body with h(byte[]) and headers with d(String), and selects algorithms with g and h. It then
 * calls dn to encrypt, @do to sign, dp to sign then encrypt, dq to decrypt, dr to verify, or ds to
 * decrypt then verify. Each operation replaces akz, and where it wraps the result it also replaces
 * akn, so results are read back through ah() and q() or ag(). dt and du move akz to and from the
 * streams alb and alc.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using nsoftware.core.j2cs;

namespace nsoftware.core
{
  class ipm80id : ipm80h4
  {
    protected internal int ake;
    /// <summary>
    /// Symmetric key length in bits, set by g(String); 0 when the algorithm name implies none.
    /// </summary>
    protected internal int akf;
    protected internal bool j;
    protected internal bool l;
    protected internal ipm80dg ald;
    private event nsoftware.Sys.Internal.Public.ipm80k.fb signerCertificateCallback;

    /// <summary>
    /// akg adds base64 output and a Content-Transfer-Encoding header to enveloped and signed-data
    /// results. akh keeps the multipart signature part as raw bytes instead of base64.
    /// </summary>
    protected internal bool akg = true;
    protected internal bool akh = false;
    protected internal bool aki = false;
    protected internal bool akj = false;
    protected internal bool akk = false;
    protected internal bool akl = false;
    protected internal bool akm = true;
    protected internal bool k = true;
    protected internal bool m = false;
    protected internal bool n = false;
    protected internal bool o = true;
    protected internal bool p = false;
    /// <summary>
    /// akn is the current header list and ako the recipient certificates for encryption; w() clears
    /// both.
    /// </summary>
    protected internal ipm80i akn = new ipm80i();
    protected internal ipm80i ako = new ipm80i();
    protected internal ipm80i akp = new ipm80i();
    protected internal String akq = ipm80h4.km;
    protected internal String akr = ipm80h4.km;
    protected internal String aks = ipm80h4.km;
    protected internal String akt = "";
    protected internal String aku = "";
    protected internal String akv = ipm80h4.km;
    protected internal String akw = ipm80h4.km;
    protected internal String akx = ipm80h4.km;
    protected internal String aky = ipm80h4.km;
    /// <summary>
    /// Working body bytes. Each operation reads akz and replaces it with its result.
    /// </summary>
    protected internal byte[] akz = ipm80h4.b;
    protected internal byte[] ad = ipm80h4.b;
    protected internal byte[] ala = ipm80h4.b;
    protected internal ipm80g alb = null;
    protected internal ipm80g alc = null;
    protected internal ipm80cj ale = null;
    protected internal ipm80ce aj = null;
    protected internal ipm80d2 ak = null;
    protected internal ipm80d2 al = null;
    protected internal Hashtable am = new Hashtable();
    protected internal Object an = null;
    protected internal Object ao = null;

    public ipm80id(Object A_0, Object A_1) : base(A_1) {
      signerCertificateCallback = new nsoftware.Sys.Internal.Public.ipm80k.fb(this.GetSignerCertificate);
      an = A_0;
      ao = A_1;
      ald = new ipm80dg(null, A_1);
      w();
      ale = new ipm80cj(null, A_1);
      ipm80gg.a(am, "1.2.840.113549.1.9.1", "E");
      ipm80gg.a(am, "2.5.4.3", "CN");
      ipm80gg.a(am, "2.5.4.6", "C");
      ipm80gg.a(am, "2.5.4.7", "L");
      ipm80gg.a(am, "2.5.4.8", "S");
      ipm80gg.a(am, "2.5.4.9", "STREET");
      ipm80gg.a(am, "2.5.4.10", "O");
      ipm80gg.a(am, "2.5.4.11", "OU");
      ipm80gg.a(am, "2.5.4.12", "T");
      ipm80gg.a(am, "2.5.4.17", "PostalCode");
    }

    /// <summary>
    /// Resets per-message state: empty body, cleared headers and recipients, 3DES and SHA1, j and l
    /// true, and a text/plain header line in akv.
    /// </summary>
    public void w() {
      ake = 0;
      l = true;
      j = true;
      akz = ipm80h4.b;
      akn.Clear();
      ako.Clear();
      g("3DES");
      h("SHA1");
      akv = "Content-Type: text/plain\r\n";
    }

    public void b(ipm80d2 value) {
      ak = value;
    }

    public ipm80d2 ac() {
      return ak;
    }

    public void a(ipm80d2 value) {
      al = value;
    }

    public ipm80d2 x() {
      return al;
    }

    public void c(bool value) {
      j = value;
    }

    public bool s() {
      return j;
    }

    /// <summary>
    /// Uppercases and normalizes the name, then derives akf from it: AESCBC192 gives 192, RC2CBC40
    /// gives 40, and any unlisted name gives 0. After mapping through ipm80e6.a, a name equal to
    /// ipm80e6.j or ipm80e6.q with akf still 0 gets 128.
    /// </summary>
    public void g(String value) {
      value = value.ToUpper();
      akt = ipm80dl.j(value);
      if (akt.Equals("RC2CBC40"))
        akf = 40;
      else if (akt.Equals("RC2CBC64"))
        akf = 64;
      else if (akt.Equals("RC2CBC128"))
        akf = 128;
      else if (akt.Equals("AESCBC128"))
        akf = 128;
      else if (akt.Equals("AESCBC192"))
        akf = 192;
      else if (akt.Equals("AESCBC256"))
        akf = 256;
      else
        akf = 0;
      akt = ipm80e6.a(akt);
      if (akt.Equals(ipm80e6.j) || akt.Equals(ipm80e6.q)) {
        if (akf == 0)
          akf = 128;
      }
    }

    public String y() {
      return akt;
    }

    public void d(bool value) {
      l = value;
    }

    public bool v() {
      return l;
    }

    public void e(String value) {
      // A null argument keeps the current akv, which still passes through ipm80dl.j.
      akv = ipm80dl.j(value != null ? value : akv);
    }

    public String ae() {
      return akv;
    }

    public byte[] ah() {
      return akz;
    }

    public void h(byte[] value) {
      akz = ipm80dl.h(value);
    }

    public void e(bool value) {
      m = value;
    }

    public bool z() {
      return m;
    }

    public ipm80i ai() {
      return akn;
    }

    /// <summary>
    /// Joins akn as "Name: value" lines ending in CRLF, for example Mime-Version with 1.0 gives
    /// "Mime-Version: 1.0\r\n". An entry with an empty name gives a line starting with a space.
    /// </summary>
    public String ag() {
      String headers = "";
      for (int i = 0; i < akn.a(); i++) {
        if (((ipm80dz)akn.b(i)).b().Length > 0)
          headers = headers + ((ipm80dz)akn.b(i)).b() + ":";
        headers = headers + " " + ((ipm80dz)akn.b(i)).a() + "\r\n";
      }

      return headers;
    }

    public void d(String value) {
      ipm80a.b(akn, value);
    }

    /// <summary>
    /// Case-insensitive substring test on the joined headers. An opaque signed-data header matches
    /// here and also in ab, because it contains application/pkcs7-mime.
    /// </summary>
    public bool aa() {
      String headers = ag().ToLower();
      if (headers.IndexOf("application/pkcs7-signature") != -1)
        return true;
      if (headers.IndexOf("application/x-pkcs7-signature") != -1)
        return true;
      if (headers.IndexOf("signed-data") != -1)
        return true;
      return false;
    }

    public bool ab() {
      String headers = ag().ToLower();
      if (headers.IndexOf("application/pkcs7-mime") != -1)
        return true;
      if (headers.IndexOf("application/x-pkcs7-mime") != -1)
        return true;
      if (headers.ToLower().IndexOf("enveloped-data") != -1)
        return true;
      return false;
    }

    public ipm80i t() {
      return ako;
    }

    public ipm80i u() {
      return akp;
    }

    public String r() {
      return aku;
    }

    public void h(String value) {
      value = value.ToUpper();
      aku = ipm80e6.a(ipm80dl.j(value));
    }

    public void i(String value) {
      akq = value;
    }

    protected internal String af() {
      return akw;
    }

    protected internal void f(String value) {
      akw = value;
    }

    /// <summary>
    /// Same join as ag, except that an entry with an empty name contributes only its value and
    /// CRLF, without a leading space.
    /// </summary>
    public String q() {
      String headers = ipm80h4.km;
      for (int i = 0; i < akn.a(); i++) {
        ipm80dz header = (ipm80dz)akn.b(i);
        if (header.b().Length > 0)
          headers = headers + header.b() + ": ";
        headers = headers + header.a() + "\r\n";
      }

      return headers;
    }

    /// <summary>
    /// Only flagged digests are recomputed; ad and ala otherwise keep earlier values.
    /// </summary>
    private void ComputeDigests(byte[] data) {
      if (aki)
        ad = ipm80ce.b(data);
      if (akj)
        ala = ipm80ce.a(data);
    }

    /// <summary>
    /// Reads all of alb in 64 KiB chunks and makes the result akz. Without alb nothing changes.
    /// </summary>
    virtual protected internal void dt() {
      if (alb != null) {
        int count = 0;
        byte[] buffer = new byte[65536];
        ipm80ee content = new ipm80ee();
        for (; (count = alb.a0(buffer)) > 0; ) {
          content.b(buffer, 0, count);
        }

        akz = ipm80dl.h(content.e());
      }
    }

    /// <summary>
    /// Writes akz to alc when set. akz is then emptied if the input came from alb, so the result
    /// lives only in the stream.
    /// </summary>
    virtual protected internal void du() {
      if (alc != null)
        alc.dy(akz);
      if (alb != null)
        akz = ipm80h4.b;
    }

    /// <summary>
    /// Needs certificate bytes on the first recipient. Missing headers get a text/plain default
    /// pair. The headers, the ipm80h4.k separator and akz form the bytes that are encrypted and
    /// digested. The old header text then moves to akv and akn becomes the enveloped-data header
    /// set.
    /// </summary>
    virtual public void dn() {
      CheckEncryptionCertificates();
      if (akn.a() == 0) {
        akn.Add(new ipm80dz("Content-Type", "text/plain; charset=\"iso-8859-1\""));
        akn.Add(new ipm80dz("Content-Transfer-Encoding", "8bit"));
      }

      byte[] message = new ipm80ee().d(ipm80dl.e(q())).d(ipm80h4.k).d(akz).e();
      byte[] encrypted = EncryptData(message);
      ComputeDigests(message);
      message = null;
      akv = q();
      akn.Clear();
      akn.Add(new ipm80dz("Mime-Version", "1.0"));
      akn.Add(new ipm80dz("Content-Type", "application/pkcs7-mime; smime-type=enveloped-data; name=\"smime.p7m\""));
      if (akg)
        akn.Add(new ipm80dz("Content-Transfer-Encoding", "base64"));
      akn.Add(new ipm80dz("Content-Disposition", "attachment; filename=\"smime.p7m\""));
      if (akg)
        akz = ipm80dl.f(encrypted, 0, encrypted.Length);
      else
        akz = encrypted;
    }

    /// <summary>
    /// Builds a two-part entity in ald. Part 0 carries either a default text/plain header or the
    /// caller's headers from q(), and its header text is saved to akv.
    /// </summary>
    virtual public void @do() {
      CheckSigningCertificate();
      ald.e(5);
      ald.c("");
      ald.j().Clear();
      ald.j().Add(new ipm80ef());
      ald.j().Add(new ipm80ef());
      if (akn.a() == 0) {
        ald.b(0).a(0);
        ald.b(0).l("text/plain");
        ald.b(0).e("charset=\"iso-8859-1\"");
      }

      else {
        ald.b(0).a(3);
        ald.b(0).f(q());
      }

      akv = ald.b(0).d();
      byte[] signedContent;
      if (j) {
        ald.d("boundary");
        String micalg = "";
        if (aku.Equals(ipm80ff.aj))
          micalg = "; micalg=sha1";
        else if (aku.Equals(ipm80ff.ad))
          micalg = "; micalg=md5";
        ald.f("multipart/signed; protocol=\"application/pkcs7-signature\"" + micalg);
        ald.b(0).a(akz);
        ald.b(1).a(ipm80h4.b);
        if (akh)
          ald.b(1).a(4);
        else
          ald.b(1).a(2);
        ald.b(1).l("application/pkcs7-signature");
        ald.b(1).e("name=\"smime.p7s\"");
        ald.b(1).h("attachment; filename=\"smime.p7s\"");
        ald.e(4);
        ipm80ee message = new ipm80ee();
        message.a(ald.k());
        byte[] boundary = ipm80dl.e(ald.i());
        // start skips the boundary value plus two bytes, and end stops four bytes before the next
        // boundary value. For example, a 20-character boundary found at 100 gives start 122, and a
        // next match at 500 gives end 496.
        int start = message.b(boundary) + ald.i().Length + 2;
        int end = message.b(boundary, start) - 2 - 2;
        signedContent = message.b(start, end);
      }

      else
        signedContent = new ipm80ee().d(ipm80dl.e(ald.b(0).d())).d(ipm80h4.k).d(akz).e();
      ComputeDigests(signedContent);
      byte[] digest = null;
      // A precomputed digest goes to the signing call only when its flag is set and aku names the
      // matching algorithm; otherwise digest stays null.
      if (akj && aku.Equals(ipm80ff.aj))
        digest = ala;
      else if (aki && aku.Equals(ipm80ff.ad))
        digest = ad;
      byte[] signature = nsoftware.Sys.Internal.Public.ipm80k.a(signedContent, digest, ak.l(), l, ipm80dl.e(aku), j);
      if (j) {
        ipm80ee message = new ipm80ee();
        message.a(ald.k());
        // The cut removes exactly as many bytes as the next two lines write after the signature:
        // the boundary plus eight framing characters. This puts the signature into the empty
        // second part ahead of the closing line.
        message.c(ald.k().Length - ald.i().Length - 8);
        message.d(akh ? signature : ipm80dl.f(signature, 0, signature.Length));
        message.d(ipm80dl.e("\r\n--" + ald.i() + "--\r\n"));
        akz = message.e();
        // The text from ald.c() is parsed into akn through d(String), replacing the old headers.
        d(ald.c());
      }

      else {
        akn.Clear();
        akn.Add(new ipm80dz("Mime-Version", "1.0"));
        akn.Add(new ipm80dz("Content-Type", "application/pkcs7-mime; smime-type=signed-data; name=\"smime.p7m\""));
        if (akg)
          akn.Add(new ipm80dz("Content-Transfer-Encoding", "base64"));
        akn.Add(new ipm80dz("Content-Disposition", "attachment; filename=\"smime.p7m\""));
        if (akg)
          akz = ipm80dl.f(signature, 0, signature.Length);
        else
          akz = signature;
      }
    }

    virtual public void dp() {
      bool detached = j;
      j = false;
      @do();
      j = detached;
      akv = "Content-Type: application/pkcs7-mime; smime-type=signed-data; name=\"smime.p7m\"\r\n";
      if (akg)
        akv += "Content-Transfer-Encoding: base64\r\n";
      akv += "Content-Disposition: attachment; filename=\"smime.p7m\"\r\n";
      dn();
    }

    /// <summary>
    /// Needs the signing handle on ak. The body passes through a() before decryption, and the
    /// decrypted bytes are then digested and split into akn and a new akz.
    /// </summary>
    virtual public void dq() {
      CheckSigningCertificate();
      DecryptData(a(akz));
      ComputeDigests(akz);
      SplitHeaders();
    }

    virtual public void dr() {
      int length = 0;
      uint flags = 0;
      nsoftware.Sys.Internal.Public.ipm80g provider = new nsoftware.Sys.Internal.Public.ipm80g(akw, 4026531840u);
      IntPtr signer = IntPtr.Zero;
      try {
        nsoftware.Sys.Internal.Public.ipm80z verifyParameters = new nsoftware.Sys.Internal.Public.ipm80z();
        verifyParameters.a = Marshal.SizeOf(verifyParameters);
        verifyParameters.b = 65537;
        verifyParameters.c = provider.a();
        // With a signer certificate, the callback returns the handle it is given unchanged.
        // Otherwise al is replaced by a fresh ipm80d2 whose handle is used as the signer.
        if (HasSignerCertificate()) {
          verifyParameters.d = signerCertificateCallback;
          verifyParameters.e = al.l();
        }

        else {
          al = new ipm80d2();
          verifyParameters.d = null;
          verifyParameters.e = IntPtr.Zero;
        }

        signer = al.l();
        ald.e(5);
        ald.a(akz);
        ald.e(q());
        ald.e(2);
        // One part or fewer means the signature and content are in one blob. The first call
        // reports the content size through length, and the second fills a buffer of that size.
        if (ald.t() <= 1) {
          akz = c(akz);
          if (!nsoftware.Sys.Internal.Public.ipm80k.a(ref verifyParameters, flags, akz, ref length, signer))
            throw new ipm80o(nsoftware.Sys.Internal.Public.ipm80w.a(), nsoftware.Sys.Internal.Public.ipm80w.b());
          byte[] content = new byte[length];
          if (!nsoftware.Sys.Internal.Public.ipm80k.b(ref verifyParameters, flags, akz, content, length, signer))
            throw new ipm80o(nsoftware.Sys.Internal.Public.ipm80w.a(), nsoftware.Sys.Internal.Public.ipm80w.b());
          akz = new byte[length];
          Array.Copy(content, 0, akz, 0, length);
          ComputeDigests(akz);
          SplitHeaders();
        }

        else {
          // With two or more parts, part 0's headers, the ipm80h4.k separator and part 0's body
          // form the signed content. Part 1's body is the signature.
          byte[] content = new ipm80ee().a(ipm80dl.e(ald.b(0).d())).d(ipm80h4.k).d(ald.b(0).r()).e();
          length = content.Length;
          byte[] signature = ald.b(1).r();
          if (!nsoftware.Sys.Internal.Public.ipm80k.a(ref verifyParameters, flags, signature, content, length, signer))
            throw new ipm80o(nsoftware.Sys.Internal.Public.ipm80w.a(), nsoftware.Sys.Internal.Public.ipm80w.b());
          akz = new byte[length];
          Array.Copy(content, 0, akz, 0, length);
          ComputeDigests(akz);
          SplitHeaders();
        }

        al.a(signer);
      }

      finally {
        // Runs on every exit, so the provider and any non-zero signer handle are released even
        // when verification throws.
        provider.b();
        if (signer != IntPtr.Zero)
          nsoftware.Sys.Internal.Public.ipm80ae.a(signer);
      }
    }

    virtual public void ds() {
      dq();
      dr();
    }

    /// <summary>
    /// Both dm and dl reject every call with a SystemException naming the CAPI configuration
    /// option.
    /// </summary>
    virtual public void dm(String A_0, String A_1) {
      String message = "This functionality is not supported with the CAPI configuration option.";
      throw new SystemException(message);
    }

    virtual public void dl(String A_0, String A_1) {
      String message = "This functionality is not supported with the CAPI configuration option.";
      throw new SystemException(message);
    }

    /// <summary>
    /// Makes one handle per recipient slot; a slot without certificate bytes stays IntPtr.Zero.
    /// When both PEM markers are present, only the text between them is used. Bytes with no value
    /// above 127 go through b first. A zero handle raises error 10280 with the code from ipm80w.a()
    /// in hex.
    /// </summary>
    private byte[] EncryptData(byte[] data) {
      nsoftware.Sys.Internal.Public.ipm80g provider = new nsoftware.Sys.Internal.Public.ipm80g(akw);
      IntPtr[] certificates = new IntPtr[ako.a()];
      int certificateCount = 0;
      for (int i = 0; i < ako.a(); i++) {
        if (((ipm80d2)ako.b(i)).c() != null && ((ipm80d2)ako.b(i)).c().Length > 0) {
          byte[] encoded = ((ipm80d2)ako.b(i)).c();
          ipm80ee buffer = new ipm80ee().a(encoded);
          byte[] beginMarker = ipm80dl.e("-----BEGIN CERTIFICATE-----");
          int begin = buffer.b(beginMarker);
          if (begin != -1) {
            byte[] endMarker = ipm80dl.e("-----END CERTIFICATE-----");
            int end = buffer.b(endMarker);
            if (end != -1) {
              encoded = buffer.b(begin + beginMarker.Length, end);
            }
          }

          if (!d(encoded))
            encoded = b(encoded);
          certificates[i] = nsoftware.Sys.Internal.Public.ipm80ae.a(65537, encoded, encoded.Length);
          if (certificates[i] == IntPtr.Zero) {
            throw new ipm80o(10280, " Error " + nsoftware.Sys.Internal.Public.ipm80w.a().ToString("x") + ".");
          }

          certificateCount++;
        }

        else
          certificates[i] = IntPtr.Zero;
      }

      return nsoftware.Sys.Internal.Public.ipm80k.a(ipm80dl.e(akt), data, certificates, akf, provider);
    }

    /// <summary>
    /// Opens the store described by ak's three values, decrypts into akz, and closes the store even
    /// if decryption throws.
    /// </summary>
    private void DecryptData(byte[] data) {
      ipm80ay store = new ipm80ay();
      store.d2(ak.aj(), ak.ag(), ak.al());
      IntPtr storeHandle = store.c();
      if (storeHandle == IntPtr.Zero) {
        throw new ipm80o(271, "Error opening certificate store.");
      }

      try {
        akz = nsoftware.Sys.Internal.Public.ipm80k.a(data, storeHandle);
      }

      finally {
        store.d3();
      }
    }

    private IntPtr GetSignerCertificate(IntPtr certificate, uint encodingType, IntPtr signerId, IntPtr store) {
      return certificate;
    }

    /// <summary>
    /// True as soon as any byte exceeds 127, so {65, 200} gives true and {65, 66} gives false.
    /// </summary>
    internal static bool d(byte[] data) {
      for (int i = 0; i < data.Length; i++) {
        if (data[i] > 127)
          return true;
      }

      return false;
    }

    /// <summary>
    /// Scans at most the first 5000 bytes. Any byte below 43 other than space, CR, LF or tab, or
    /// any byte above 122, returns data unchanged; for example, a byte of 130 stops the scan. Only
    /// fully in-range data goes through b.
    /// </summary>
    internal static byte[] c(byte[] data) {
      int checkLength = 5000;
      if (data.Length < 5000)
        checkLength = data.Length;
      for (int i = 0; i < checkLength; i++) {
        if ((data[i] < 43 && data[i] != 32 && data[i] != 13 && data[i] != 10 && data[i] != 9) || data[i] > 122)
          return data;
      }

      return b(data);
    }

    /// <summary>
    /// Feeds the bytes to a fresh ipm80ap configured with e(1) and c(1) and returns its ag()
    /// result.
    /// </summary>
    internal static byte[] b(byte[] data) {
      ipm80ap decoder = new ipm80ap(null, new Object());
      decoder.a(data);
      decoder.e(1);
      decoder.c(1);
      return decoder.ag();
    }

    private void CheckSigningCertificate() {
      // A zero handle on ak stops signing and decryption with error 222 before any work is done.
      if (ak.l() == IntPtr.Zero)
        throw new ipm80o(222, "The digital id could not be found.");
    }

    private void CheckEncryptionCertificates() {
      if (((ipm80d2)ako.b(0)).c() == null)
        throw new ipm80o(199, "The encryption certificate(s) could not be found.");
    }

    private bool HasSignerCertificate() {
      if ((al != null) && (al.l() != IntPtr.Zero))
        return true;
      return false;
    }

    /// <summary>
    /// Splits akz at the first ipm80h4.l match: the body starts four bytes past it, and the first
    /// bodyStart minus 2 bytes are parsed into akn. A match at 30 gives a body offset of 34 and 32
    /// header bytes. Without a match, all of akz stays the body and akn is untouched.
    /// </summary>
    private void SplitHeaders() {
      ipm80ee message = new ipm80ee();
      message.a(akz);
      int bodyStart = message.b(ipm80h4.l);
      bodyStart = bodyStart == -1 ? 0 : bodyStart + 4;
      if (bodyStart >= 2) this.d(ipm80dl.a(message.b(0, bodyStart - 2)));
      akz = message.d(bodyStart);
    }

    /// <summary>
    /// Same 5000-byte scan as c(), but out-of-range data is copied through ipm80dl.h, and fully
    /// in-range data goes through ipm80dl.g.
    /// </summary>
    internal static byte[] a(byte[] data) {
      int checkLength = 5000;
      if (data.Length < 5000)
        checkLength = data.Length;
      for (int i = 0; i < checkLength; i++) {
        if ((data[i] < 43 && data[i] != 32 && data[i] != 13 && data[i] != 10 && data[i] != 9) || data[i] > 122)
          return ipm80dl.h(data);
      }

      return ipm80dl.g(data);
    }
  }

}
