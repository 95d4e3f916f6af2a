/*
 * Forwards certificate, algorithm and header properties to a helper that the constructor builds
 * from the same two arguments. The helper then runs three processing steps and two message checks.
 * Each step loads the helper with ae() and t(), runs it, and copies the resulting bytes and header
 * text back through b and l.
 */
using System;
using nsoftware.core.j2cs;

namespace nsoftware.core
{
  class ipm80fv : ipm80eo
  {
    internal ipm80is akd;

    public ipm80fv(Object A_0, Object A_1)
      : base(A_0, A_1) {
      akd = new ipm80is(A_0, A_1);
    }

    public void b(ipm80d2 value) {
      ((ipm80id)akd).b(value);
    }

    public ipm80d2 h() {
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

    public void a(String value) {
      akd.h(value);
    }

    public String f() {
      return akd.r();
    }

    public bool b() {
      try {
        String headers = t();
        // An empty t() triggers one m() call and a second read. The second value is used even if
        // it is still empty.
        if (headers.Length == 0) {
          m();
          headers = t();
        }

        akd.d(headers);
        // Any ipm80o raised while loading or checking goes to g(error), and the method then
        // returns false.
        return akd.ab();
      }

      catch (ipm80o error) {
        ((ipm80h4)this).g(error);
      }

      return false;
    }

    public bool a() {
      try {
        String headers = t();
        if (headers.Length == 0) {
          m();
          headers = t();
        }

        akd.d(headers);
        return akd.aa();
      }

      catch (ipm80o error) {
        ((ipm80h4)this).g(error);
      }

      return false;
    }

    public void g() {
      akd.h(ae());
      akd.d(t());
      akd.f();
      b(akd.ah());
      l(akd.ag());
    }

    public void e() {
      akd.h(ae());
      akd.d(t());
      akd.d();
      b(akd.ah());
      l(akd.ag());
    }

    public void i() {
      akd.h(ae());
      akd.d(t());
      akd.l();
      b(akd.ah());
      l(akd.ag());
    }

    /// <summary>
    /// Only UseCryptoAPI is answered by the helper. Every other setting goes to the base class.
    /// </summary>
    protected internal override String dk(ipm80f4 setting) {
      if (setting.a("UseCryptoAPI"))
        return akd.a(setting);
      return base.dk(setting);
    }
  }

}
