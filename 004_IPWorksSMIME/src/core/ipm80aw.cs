using System;
using nsoftware.core.j2cs;

namespace nsoftware.core
{
  /// <summary>
  /// Engine of the public Spop: the POP engine ipm80du, and S/MIME on the retrieved message through the Smime engine.
  /// </summary>
  class ipm80aw : ipm80du
  {
    internal ipm80is akd;

    public ipm80aw(Object A_0, Object A_1)
      : base(A_0, A_1) {
      akd = new ipm80is(A_0, A_1);
    }

    public void b(ipm80d2 value) {
      ((ipm80id)akd).b(value);
    }

    public ipm80d2 f() {
      return akd.ac();
    }

    public void a(ipm80d2 value) {
      ((ipm80id)akd).a(value);
    }

    public ipm80d2 c() {
      return akd.x();
    }

    public ipm80i d() {
      return akd.u();
    }

    public new void a(String value) {
      akd.h(value);
    }

    public String e() {
      return akd.r();
    }

    public new bool a() {
      return Headers().ab();
    }

    public bool g() {
      return Headers().aa();
    }

    public new void i() {
      Open(1);
    }

    public void b() {
      Open(2);
    }

    public void h() {
      Open(3);
    }

    /// <summary>The Smime engine holding the headers of the message, retrieved first if need be.</summary>
    private ipm80is Headers() {
      try {
        // When no headers are held yet, they are retrieved first. Errors go to g() instead of
        // being thrown, and the engine is returned either way.
        if (x().a() == 0) am();
        akd.d(al());
      }
      catch (ipm80o error) {
        ((ipm80h4)this).g(error);
      }
      return akd;
    }

    /// <summary>
    /// Decrypts (1), verifies (2) or both (3) the retrieved message: its headers and body are the S/MIME entity;
    /// the body becomes the inner content and the headers those of the inner entity.
    /// </summary>
    private void Open(int operation) {
      byte[] body = ab();
      // When ao() is true, the headers are cut off: the content starts 4 bytes after the first
      // match. Without a match the body is kept whole.
      int end = ao() ? ipm80ee.b(body, ipm80h4.l, 0, body.Length) : -1;
      if (end >= 0) body = ipm80dl.h(body, end + 4, body.Length - end - 4);
      akd.h(body);
      akd.d(al());
      // Any operation other than 1 or 2 does both.
      if (operation == 1) akd.f(); else if (operation == 2) akd.d(); else akd.l();
      // The results replace the retrieved message's own body and headers.
      a(akd.ah());
      c(akd.ag());
    }

    protected internal override String dk(ipm80f4 setting) {
      // UseCryptoAPI belongs to the Smime engine, so it is asked there.
      if (setting.a("UseCryptoAPI"))
        return akd.a(setting);
      return base.dk(setting);
    }
  }

}
