/*
 * Implements a line-oriented command and reply connection on top of ipm80fk. Commands are joined
 * with an optional argument and a terminator, encoded and sent, and the caller then blocks in az
 * until a full reply line sits in og. Incoming bytes reach av, which buffers them in of until the
 * terminator from cx is found. The class also handles a local destination (stream i or file g,
 * opened by a(long) and written by a(byte[],...,suffix)) and an upload source (stream oh or file
 * f, copied in c6-sized chunks by CopyFrom). Bytes counted by h build up in l and are reported
 * through cj.
 */
using System;
using System.IO;
using nsoftware.core.j2cs;
using System.Net.Sockets;
namespace nsoftware.core
{
    internal class ipm80a7 : ipm80fk
    {
        internal ipm80a7(Object owner, Object state) : this(owner, (Socket) null, state)
        {
        }
        /// <summary>
        /// Both constructors end here: the optional socket goes to the base, then bd(60) and
        /// v(true) are applied before the object is used.
        /// </summary>
        internal ipm80a7(Object owner, Socket socket, Object state) : base(owner, socket, state)
        {
            this.bd(60);
            ((ipm80au) this).v(true);
        }
        protected internal int k = 0;
        public int b5()
        {
            {
                return k;
            }
        }
        public virtual void b8(int value)
        {
            {
                k = value;
            }
        }
        /// <summary>
        /// Receive buffer for reply bytes whose terminator has not arrived yet; h searches it and
        /// removes each consumed line together with its terminator.
        /// </summary>
        protected internal ipm80ee of = new ipm80ee();
        /// <summary>
        /// Last complete reply line; az sets it to null before waiting and loops until h or av
        /// fills it again.
        /// </summary>
        protected internal String og = null;
        internal override void b9()
        {
            {
                base.az = cp();
                // cp() is tried first; only a 0 result falls back, so az is never left at 0 after
                // this method runs.
                if (base.az == 0)
                {
                    base.az = (c4() == n) ? 2 : 1;
                }
            }
        }
        /// <summary>
        /// Upload source stream; b chooses it over the file name f whenever it is set.
        /// </summary>
        protected internal ipm80g oh = null;
        protected internal String f = "";
        /// <summary>
        /// Returns an empty string rather than null while no reply line has been completed.
        /// </summary>
        public String b8()
        {
            {
                return (og != null) ? og : "";
            }
        }
        protected internal String g = "";
        /// <summary>
        /// Chooses how a(long) handles a failed open: 0 throws, 1 passes the error to g, and any
        /// other value drops it.
        /// </summary>
        protected internal int oi = 0;
        public String b6()
        {
            {
                return g;
            }
        }
        /// <summary>
        /// The name is normalized by ipm80dl.j; a non-empty result clears stream i so the file is
        /// used, while an empty result leaves any stream in place.
        /// </summary>
        public void aj(String fileName)
        {
            {
                g = ipm80dl.j(fileName);
                if (g.Length != 0)
                {
                    i = null;
                }
            }
        }
        /// <summary>
        /// Destination stream; when set, writes go to it and outputFile is ignored.
        /// </summary>
        protected internal ipm80g i = null;
        public void c(ipm80g stream)
        {
            {
                i = stream;
            }
        }
        public String ca()
        {
            {
                return f;
            }
        }
        /// <summary>
        /// Same rule as aj, but for the upload side: a non-empty file name clears the upload stream
        /// oh.
        /// </summary>
        public void ak(String fileName)
        {
            {
                f = ipm80dl.j(fileName);
                if (f.Length != 0)
                {
                    oh = null;
                }
            }
        }
        public void d(ipm80g stream)
        {
            {
                oh = stream;
            }
        }
        /// <summary>
        /// Destination file opened by a(long) and closed and nulled by cc.
        /// </summary>
        private ipm80n outputFile = null;
        internal void v()
        {
            {
                base.v();
                // base.v runs first, so this value is the one that remains after the reset.
                base.ax = 1;
            }
        }
        /// <summary>
        /// Running total of transferred bytes added up by h and passed to cj.
        /// </summary>
        internal long l = 0;
        /// <summary>
        /// Sends raw bytes in mode 1, then blocks until the next reply line arrives.
        /// </summary>
        internal void d(byte[] data)
        {
            {
                this.SendData(data, 1);
                this.az();
            }
        }
        internal void d(String command, String terminator)
        {
            {
                this.e(command, null, terminator);
            }
        }
        /// <summary>
        /// A null command sends nothing but still waits in az for a reply line. Example: command
        /// "CMD", argument "arg" and terminator "\r\n" send "CMD arg\r\n"; a null or empty argument
        /// sends "CMD\r\n".
        /// </summary>
        internal void e(String command, String argument, String terminator)
        {
            {
                if (command != null)
                {
                    if (argument != null && (argument.Length > 0))
                    {
                        command = command + " " + argument;
                    }
                    this.ai(command + terminator);
                }
                this.az();
            }
        }
        internal void ai(String text)
        {
            {
                this.a(text, (ipm80g) null);
            }
        }
        internal void a(String text, ipm80g target)
        {
            {
                // The text is encoded through the s member of the ipm80h4 view and sent in mode 1.
                this.a(((ipm80h4) this).s.a(text), 1, target);
            }
        }
        internal void c(byte[] data)
        {
            {
                this.SendData(data, 1);
            }
        }
        private void SendData(byte[] data, int mode)
        {
            {
                this.a(data, 0, data.Length, mode, (ipm80g) null);
            }
        }
        internal void a(byte[] data, int mode, ipm80g target)
        {
            {
                this.a(data, 0, data.Length, mode, target);
            }
        }
        /// <summary>
        /// With a target, the bytes go to that stream instead of the connection, and h counts them
        /// only when mode is not 1. A stream IOException becomes error 304 carrying its message.
        /// Without a target, the base send is used.
        /// </summary>
        internal void a(byte[] data, int offset, int count, int mode, ipm80g target)
        {
            {
                if (target != null)
                {
                    try
                    {
                        target.dz(data, offset, count);
                        if (mode != 1)
                        {
                            this.h(count, data);
                        }
                    }
                    catch (System.IO.IOException io)
                    {
                        throw new ipm80o(304, io.Message);
                    }
                }
                else
                {
                    base.a(data, offset, count, mode);
                }
            }
        }
        internal void cb()
        {
            {
                // Runs under the shared w lock. It returns early when cv() is true; otherwise it
                // clears p, empties the receive buffer so stale partial replies cannot be read
                // later, and calls base.a(true, true).
                lock (((ipm80h4) this).w)
                {
                    if (this.cv())
                    {
                        return;
                    }
                    p(false);
                    of.c();
                    base.a(true, true);
                }
            }
        }
        /// <summary>
        /// Returns the text up to and including the CRLF that starts the first blank line, or km
        /// for null or empty input. The padding makes sure the search always finds a match.
        /// Example: "A\r\nB" is padded to "A\r\nB\r\n\r\n", the match is at 4, and the result is
        /// "A\r\nB\r\n". Text ending in "\r" gets only "\n\r\n" added, so "A\r" gives "A\r\n".
        /// </summary>
        protected internal static String a(String text)
        {
            {
                if ((text == null) || (text.Length == 0))
                {
                    return ipm80h4.km;
                }
                String padded = (text.EndsWith("\r")) ? text + "\n\r\n" : text + "\r\n\r\n";
                int end = padded.IndexOf("\r\n\r\n");
                return ipm80dl.a(padded, 0, end + 2);
            }
        }
        /// <summary>
        /// Passes the challenge through an ipm80ap coder, keys an ipm80j digest with the key's
        /// bytes, digests the coder's output, turns the digest into text, and returns the coder's
        /// output for "user text".
        /// </summary>
        internal byte[] a(byte[] challenge, String user, String key)
        {
            {
                ipm80ap encoder = new ipm80ap(null, ((ipm80h4) this).w);
                encoder.xc = 1;
                encoder.c(false);
                encoder.a(challenge);
                encoder.r();
                byte[] digest = new ipm80j(ipm80dl.f(key)).a(encoder.ag());
                String hex = ipm80h4.km;
                for (int index = 0; index < digest.Length; index++)
                {
                    // Each byte is masked with 255 so it is unsigned, and one-character pieces get
                    // a leading 0, so every byte gives exactly two characters.
                    String part = ipm80dl.b(digest[index] & 255).ToLower();
                    hex += (part.Length == 1) ? "0" + part : part;
                }
                encoder.b(ipm80dl.f(user + " " + hex));
                encoder.t();
                return encoder.s();
            }
        }
        protected internal ipm80cs[] m = new ipm80cs[]{new ipm80cs(), new ipm80cs()};
        /// <summary>
        /// True when a destination is set, either as stream i or as file name g.
        /// </summary>
        protected internal bool b4()
        {
            {
                return (i != null) || (g.Length != 0);
            }
        }
        /// <summary>
        /// Bytes left to upload. For stream oh it is the underlying Stream's length minus its
        /// position; an IOException there falls back to oh.b3(), and any other exception gives 0.
        /// For file f it is the ipm80f c() value, or error 303 if g() reports false. With no source
        /// the result is 0.
        /// </summary>
        protected internal long b7()
        {
            {
                if (oh != null)
                {
                    try
                    {
                        try
                        {
                            Stream stream = oh.wi;
                            return stream.Length - stream.Position;
                        }
                        catch (System.IO.IOException)
                        {
                        }
                        return oh.b3();
                    }
                    catch (Exception)
                    {
                        return 0;
                    }
                }
                if ((f != null) && (f.Length > 0))
                {
                    ipm80f file = new ipm80f(f);
                    if (!file.g())
                    {
                        throw new ipm80o(303, "Specified file does not exist.");
                    }
                    return file.c();
                }
                return 0;
            }
        }
        /// <summary>
        /// Opens destination file g. Position 0 deletes any existing file first, so a new download
        /// keeps no old bytes. A nonzero position keeps the file and also calls b(position). On an
        /// IOException, oi decides whether error 304 is thrown, reported, or dropped.
        /// </summary>
        protected internal virtual void a(long position)
        {
            {
                try
                {
                    if (position == 0)
                    {
                        if (System.IO.File.Exists(g))
                            System.IO.File.Delete(g);
                    }
                    outputFile = new ipm80n(g, "w");
                    outputFile.a(position);
                    if (position > 0)
                        outputFile.b(position);
                }
                catch (System.IO.IOException)
                {
                    ipm80o error = new ipm80o(304, "Cannot open/write file \"" + g + "\".");
                    switch (oi)
                    {
                        case 0:
                            {
                                throw error;
                            }
                        case 1:
                            {
                                ((ipm80h4) this).g(error);
                                break;
                            }
                    }
                }
            }
        }
        protected internal void a(byte[] data, byte[] suffix)
        {
            {
                this.a(data, 0, data.Length, suffix);
            }
        }
        /// <summary>
        /// Stream i comes first, then outputFile; when neither is set, the data is dropped. A
        /// non-empty suffix is written after each chunk, and suffix must not be null. On a write
        /// failure, cc releases the destinations before error 304 is thrown.
        /// </summary>
        protected internal void a(byte[] data, int offset, int count, byte[] suffix)
        {
            {
                if (i != null)
                {
                    try
                    {
                        i.dz(data, offset, count);
                        if (suffix.Length > 0)
                        {
                            i.dy(suffix);
                        }
                    }
                    catch (System.IO.IOException)
                    {
                        this.cc();
                        throw new ipm80o(304, "Cannot write to local stream.");
                    }
                }
                else
                {
                    if (outputFile != null)
                    {
                        try
                        {
                            outputFile.a(data, offset, count);
                            if (suffix.Length > 0)
                            {
                                outputFile.a(suffix);
                            }
                        }
                        catch (System.IO.IOException)
                        {
                            this.cc();
                            throw new ipm80o(304, "Cannot write file \"" + g + "\".");
                        }
                    }
                }
            }
        }
        protected internal void cc()
        {
            {
                // Stream i is closed and forgotten only when cz() is true; otherwise a stream the
                // caller supplied stays open and assigned. outputFile is always closed and nulled,
                // and close errors are ignored.
                if ((i != null) && this.cz())
                {
                    try
                    {
                        i.d0();
                    }
                    catch (System.IO.IOException)
                    {
                    }
                    finally
                    {
                        i = null;
                    }
                }
                if (outputFile != null)
                {
                    try
                    {
                        outputFile.b();
                    }
                    catch (System.IO.IOException)
                    {
                    }
                    finally
                    {
                        outputFile = null;
                    }
                }
            }
        }
        protected internal static byte[] od = ipm80dl.e(" ");
        protected internal static byte[] oe = ipm80dl.e("-");
        /// <summary>
        /// Compared with c4() in b9 to choose the fallback value 2.
        /// </summary>
        internal int n = 0;
        protected internal void b(String fileName, int mode, int transferType, bool flag)
        {
            {
                this.b(fileName, mode, transferType, flag, (ipm80g) null);
            }
        }
        protected internal void b(String fileName, int mode, int transferType, bool flag, ipm80g target)
        {
            {
                // The upload stream oh, when set, wins over the file name passed in.
                if (oh == null)
                {
                    this.a(fileName, mode, transferType, flag, target);
                }
                else
                {
                    this.a(oh, mode, transferType, flag, target);
                }
            }
        }
        protected internal void a(String fileName, int mode, int transferType, bool flag, ipm80g target)
        {
            {
                ipm80g source = null;
                try
                {
                    source = new ipm80c(fileName);
                    // Transfer type 1 wraps the file reader in ipm80a4 before copying. An open
                    // failure becomes error 303.
                    if (transferType == 1)
                    {
                        source = new ipm80a4(source);
                    }
                    this.a(source, mode, transferType, flag, target);
                }
                catch (System.IO.IOException)
                {
                    throw new ipm80o(303, "Cannot open file \"" + g + "\".");
                }
                finally
                {
                    try
                    {
                        source.d0();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
        protected internal void a(ipm80g source, int mode, int transferType, bool flag, ipm80g target)
        {
            {
                try
                {
                    this.CopyFrom(source, mode, target);
                }
                finally
                {
                    // The source is closed unless it is the caller's stream oh, though a true cz()
                    // closes even that one.
                    if ((oh == null) || this.cz())
                    {
                        try
                        {
                            source.d0();
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Uses a c6()-sized buffer and reads until cx returns -1, sending each chunk through
        /// a(...) with the given mode and target. Read errors become error 305, and a zero-length
        /// read is passed on and the loop continues.
        /// </summary>
        private void CopyFrom(ipm80g source, int mode, ipm80g target)
        {
            {
                byte[] buffer = new byte[c6()];
                while (true)
                {
                    int read;
                    try
                    {
                        read = source.cx(buffer, 0, buffer.Length);
                    }
                    catch (System.IO.IOException io)
                    {
                        throw new ipm80o(305, io.Message);
                    }
                    if (read == -1)
                    {
                        return;
                    }
                    this.a(buffer, 0, read, mode, target);
                }
            }
        }
        internal bool cg()
        {
            {
                return this.h(true);
            }
        }
        /// <summary>
        /// Searches of for the terminator from cx(); an empty terminator counts as not found. When
        /// found and consume is true, the bytes before it become og through ax, and the line and
        /// terminator are removed. Example: buffer "250 OK\r\nX" with "\r\n" gives index 6, og "250
        /// OK", and 8 bytes removed, leaving "X".
        /// </summary>
        internal bool h(bool consume)
        {
            {
                int index = -1;
                int length = 0;
                byte[] terminator = this.cx();
                if (terminator.Length > 0)
                {
                    index = of.b(terminator);
                    length = terminator.Length;
                }
                if (index != -1 && consume)
                {
                    byte[] buffer = of.d();
                    og = this.ax(buffer, 0, index);
                    of.a(0, index + length);
                }
                return index != -1;
            }
        }
        /// <summary>
        /// Waits for the next reply line. Buffered data is checked first, so replies that arrived
        /// together are handed out in order without reading again. Otherwise it sets p(true) and
        /// a1(0) and loops on dl(). When cv() turns false, it throws the stored error t, or error
        /// 32000 if none is stored.
        /// </summary>
        internal virtual void az()
        {
            {
                this.dy();
                og = null;
                if (of.a() > 0 && this.cg())
                {
                    return;
                }
                p(true);
                this.a1(0);
                while (og == null)
                {
                    if (!this.cv())
                    {
                        throw (((ipm80h4) this).t == null) ? new ipm80o(32000, "Connection closed.") : ((ipm80h4) this).t;
                    }
                    this.dl();
                }
            }
        }
        /// <summary>
        /// Hook that turns reply bytes into text; subclasses may override it to change how bytes
        /// are decoded.
        /// </summary>
        protected internal virtual String ax(byte[] data, int offset, int count)
        {
            {
                return ipm80dl.c(data, offset, count);
            }
        }
        /// <summary>
        /// When nothing is buffered and the chunk is complete, the whole chunk becomes the reply.
        /// Otherwise the chunk is appended, and a complete chunk also gets the terminator appended
        /// so cg can find a line end. p is cleared only once a reply is available.
        /// </summary>
        public override void av(byte[] data, bool complete)
        {
            {
                if (of.a() == 0 && complete)
                {
                    og = this.ax(data, 0, data.Length);
                }
                else
                {
                    this.of.e(data);
                    if (complete)
                    {
                        this.of.c(ipm80dl.b(this.cx()));
                    }
                    if (!this.cg())
                    {
                        return;
                    }
                }
                p(false);
            }
        }
        public override void h(int count, byte[] data)
        {
            {
                // Counting stops once an error t is stored, so no progress is reported after a
                // failure; cj receives direction 0 and the running total.
                if (((ipm80h4) this).t == null)
                {
                    l += count;
                    cj(0, l, data);
                }
            }
        }
        /// <summary>
        /// Ignores dv notifications; ch, ci, cj and ck below are also empty virtual hooks for
        /// subclasses to override.
        /// </summary>
        public override void dv(int code, String text)
        {
            {
            }
        }
        public virtual void ch(int code, String text)
        {
            {
            }
        }
        public virtual void ci(int code)
        {
            {
            }
        }
        public virtual void cj(int direction, long total, byte[] data)
        {
            {
            }
        }
        public virtual void ck(int code)
        {
            {
            }
        }
    }
}
