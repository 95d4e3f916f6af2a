/*
 * Wraps an ipm80is instance built from the same constructor arguments, forwards most accessors to
 * it, and runs one of three operations (g, b and c) on the data held by the ipm80ht base. Each
 * operation either streams through temporary files or passes in-memory bytes. It then keeps the
 * headers that aka reports, so that ce() can return them. The UseTempFile setting, handled in dk,
 * chooses the path and has to be set before an operation runs.
 */
using System;
using nsoftware.core.j2cs;

namespace nsoftware.core
{
  class ipm80gs : ipm80ht
  {
    internal ipm80is aka;

    public ipm80gs(Object A_0, Object A_1)
      : base(A_0, A_1) {
      aka = new ipm80is(A_0, A_1);
    }

    /// <summary>
    /// Headers that aka returned after the last operation. While this is empty, ce() falls back to
    /// the base headers.
    /// </summary>
    String resultHeaders = ipm80h4.km;
    bool useTempFile = false;
    /// <summary>
    /// Reports the temp-file mode to the base class.
    /// </summary>
    override protected internal bool bu() {
      return useTempFile;
    }

    public void a(ipm80d2 value) {
      ((ipm80id)aka).b(value);
    }

    public ipm80d2 f() {
      return aka.ac();
    }

    public void a(byte[] value) {
      aka.a(value);
    }

    public void a(bool value) {
      aka.e(value);
    }

    public bool e() {
      return aka.z();
    }

    public void b(String value) {
      aka.g(value);
    }

    public String h() {
      return aka.y();
    }

    public void a(String value) {
      aka.h(value);
    }

    public String d() {
      return aka.r();
    }

    override public String ce() {
      // When there are result headers, they are appended to ar() in place of the base headers.
      return resultHeaders.Length > 0 ? ar() + resultHeaders : base.ce();
    }

    /// <summary>
    /// In temp-file mode, the current data with its headers prepended becomes the input file, and a
    /// second temp file receives aka's output; that output file then replaces qw. Otherwise the
    /// bytes from ao() go in, and the result is stored with b. In both paths the base headers are
    /// passed through aka.d before the operation runs.
    /// </summary>
    public void g() {
      w();
      if (useTempFile) {
        ipm80f tempFile = null;
        ipm80g input = null;
        ipm80g output = null;
        try {
          tempFile = ipm80f.a("ipw", "tmp");
          try {
            input = new ipm80c(PrependHeadersToTempFile());
            output = new ipm80d(tempFile);
          }

          catch (System.IO.IOException) {
            throw new ipm80o(306, "Error creating temporary file.");
          }

          aka.a(input);
          aka.b(output);
          aka.d(base.ce());
          aka.h();
        }

        finally {
          try {
            if (input != null)
              input.d0();
            if (output != null)
              output.d0();
          }
          catch (System.IO.IOException) {
          }
        }

        // At this point qw is the header-prefixed input file from PrependHeadersToTempFile, so it
        // goes to qw.i() when qw.g() is true, before qw points at the output file.
        if (qw.g())
          qw.i();
        qw = tempFile;
        ak(qw.f());
      }

      else {
        aka.h(ao());
        aka.d(base.ce());
        aka.h();
        b(aka.ah());
      }

      resultHeaders = aka.q();
    }

    /// <summary>
    /// Follows the same flow as g(), except that aka.n() runs the operation.
    /// </summary>
    public void b() {
      w();
      if (useTempFile) {
        ipm80f tempFile = null;
        ipm80g input = null;
        ipm80g output = null;
        try {
          tempFile = ipm80f.a("ipw", "tmp");
          try {
            input = new ipm80c(PrependHeadersToTempFile());
            output = new ipm80d(tempFile);
          }

          catch (System.IO.IOException) {
            throw new ipm80o(306, "Error creating temporary file.");
          }

          aka.a(input);
          aka.b(output);
          aka.d(base.ce());
          aka.n();
        }

        finally {
          try {
            if (input != null)
              input.d0();
            if (output != null)
              output.d0();
          }
          catch (System.IO.IOException) {
          }
        }

        if (qw.g())
          qw.i();
        qw = tempFile;
        ak(qw.f());
      }

      else {
        aka.h(ao());
        aka.d(base.ce());
        aka.n();
        b(aka.ah());
      }

      resultHeaders = aka.q();
    }

    /// <summary>
    /// Follows the same flow as g(), except that aka.g() runs the operation.
    /// </summary>
    public void c() {
      w();
      if (useTempFile) {
        ipm80f tempFile = null;
        ipm80g input = null;
        ipm80g output = null;
        try {
          tempFile = ipm80f.a("ipw", "tmp");
          try {
            input = new ipm80c(PrependHeadersToTempFile());
            output = new ipm80d(tempFile);
          }

          catch (System.IO.IOException) {
            throw new ipm80o(306, "Error creating temporary file.");
          }

          aka.a(input);
          aka.b(output);
          aka.d(base.ce());
          aka.g();
        }

        finally {
          try {
            if (input != null)
              input.d0();
            if (output != null)
              output.d0();
          }
          catch (System.IO.IOException) {
          }
        }

        if (qw.g())
          qw.i();
        qw = tempFile;
        ak(qw.f());
      }

      else {
        aka.h(ao());
        aka.d(base.ce());
        aka.g();
        b(aka.ah());
      }

      resultHeaders = aka.q();
    }

    private ipm80f PrependHeadersToTempFile() {
      ipm80f tempFile = null;
      // The header bytes are captured before b(ipm80h4.b) runs, so that call does not change what
      // is written first.
      byte[] headerBytes = ao();
      b(ipm80h4.b);
      ipm80g input = null;
      ipm80g output = null;
      try {
        tempFile = ipm80f.a("ipw", "tmp");
        try {
          input = new ipm80c(qw);
          output = new ipm80d(tempFile);
        }

        catch (System.IO.IOException) {
          throw new ipm80o(306, "Error creating temporary file.");
        }

        output.dy(headerBytes);
        // Copies qw in chunks of up to 65536 bytes until a0 returns zero or less.
        byte[] buffer = new byte[65536];
        int count = 0;
        for (; (count = input.a0(buffer)) > 0; ) {
          output.dz(buffer, 0, count);
        }
      }

      catch (System.IO.IOException) {
        // An IOException while writing is reported as error 304, which is separate from error 306
        // for failing to open the streams.
        throw new ipm80o(304, "Error writing to temporary file.");
      }

      finally {
        // Close failures are ignored so that they cannot replace the result or an earlier
        // exception.
        try {
          if (input != null)
            input.d0();
          if (output != null)
            output.d0();
        }
        catch (System.IO.IOException) {
        }
      }

      if (qw.g())
        qw.i();
      qw = tempFile;
      return qw;
    }

    protected internal override String dk(ipm80f4 setting) {
      // UseCryptoAPI is handled entirely by aka.
      if (setting.a("UseCryptoAPI"))
        return aka.a(setting);
      if (setting.a("UseTempFile")) {
        // When setting.b() is false, the value from h() is stored and an empty string is returned.
        // Otherwise the current flag is returned as text, such as "True".
        if (!setting.b()) {
          useTempFile = setting.h();
          return "";
        }

        return "" + useTempFile;
      }

      return base.dk(setting);
    }
  }

}
