using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
namespace nsoftware.core
{
    /// <summary>
    /// TCP client transport of the protocol engines: connection (direct or through a firewall), TLS, timeouts,
    /// sending, and incoming data handed to av() line by line while delivery is on (p(true)).
    /// </summary>
    internal class ipm80fk : ipm80au
    {
        private Object owner;
        private Socket socket;
        private Stream stream;
        private string remoteHost = "";
        private int remotePort = 0;
        private string localHost = "";
        private ipm80a9 firewall = null;
        private int bufferSize = 4096;
        private byte[] eol = ipm80h4.k;
        private byte[] inBuffer = new byte[8192];
        private int inCount = 0;
        private bool delivering = false;
        private bool interrupted = false;
        private DateTime waitStart = DateTime.Now;
        private int sslStartMode = 3;
        private string acceptServerCert = "";
        private string sslError = null;
        private string spn = "";
        private bool closeStreams = true;
        /// <summary>TLS start of the running connection: 1 at connect, 2 by command, 3 the engine decides.</summary>
        protected internal int az = 0;
        /// <summary>State the engine sets when a call starts (ipm80a7.v sets 1).</summary>
        protected internal int ax = 0;
        /// <summary>Whether the connection runs over TLS.</summary>
        protected internal bool oc = false;
        /// <summary>Whether integrated (Kerberos) authentication was chosen.</summary>
        protected internal bool nn = false;

        internal ipm80fk(Object owner, Socket socket, Object state) : base(state)
        {
            this.owner = owner;
            if (socket != null)
            {
                this.socket = socket;
                // Passing true gives the socket to the stream, so closing the stream closes the
                // socket.
                stream = new NetworkStream(socket, true);
            }
        }

        public virtual void cc(Object owner) { this.owner = owner; }
        internal virtual void b9() { az = sslStartMode; }
        public virtual void av(byte[] data, bool complete) { }
        public virtual void h(int count, byte[] data) { }
        public virtual void ca(int code, String description) { }
        public virtual void cb(int code, String description) { }
        public virtual void cg(String connectionEvent, int code, String description, String extra) { }
        /// <summary>Text mode of the data: 0 bytes as they come, 1 text; engines with a charset of their own take it.</summary>
        public virtual void aw(int mode) { }
        /// <summary>Most bytes handed on while a counted block (an IMAP literal) is read; 0 = no limit.</summary>
        protected internal readonly Limit nk = new Limit();
        /// <summary>
        /// A negative count clamps to 0, which means no limit.
        /// </summary>
        internal class Limit { internal int n; public void b(int count) { n = count < 0 ? 0 : count; } }
        /// <summary>Longest line kept waiting for its end before it is handed on in pieces; 0 = no limit.</summary>
        protected internal virtual int ay() { return bufferSize; }

        protected internal override string dk(ipm80f4 setting)
        {
            // With setting.b() the current value is returned; otherwise the value is stored and
            // ipm80h4.km is returned.
            if (setting.a("SSLStartMode")) { if (setting.b()) return "" + sslStartMode; sslStartMode = setting.g(); }
            else if (setting.a("SSLAcceptServerCert")) { if (setting.b()) return acceptServerCert; acceptServerCert = setting.c(); }
            else if (setting.a("KerberosSPN")) { if (setting.b()) return spn; spn = setting.c(); }
            else if (setting.a("CloseStreamAfterTransfer")) { if (setting.b()) return "" + closeStreams; closeStreams = setting.h(); }
            else if (setting.a("BufferSize")) { if (setting.b()) return "" + bufferSize; s(setting.g()); }
            else return base.dk(setting);
            return ipm80h4.km;
        }

        public String c2() { return remoteHost; }
        public void al(String host)
        {
            if (cv()) throw new ipm80o(118, "Cannot change RemoteHost while connected.");
            remoteHost = ipm80dl.j(host).Trim();
        }
        public int c4() { return remotePort; }
        public void u(int port)
        {
            // The range is checked before the connection state, so a bad port is reported even
            // while connected.
            if (port < 0 || port > 65535) throw new ipm80o(117, "Invalid port number: " + port + ".");
            if (cv()) throw new ipm80o(118, "Cannot change RemotePort while connected.");
            remotePort = port;
        }
        public String c0() { return localHost; }
        public void an(String host) { localHost = ipm80dl.j(host).Trim(); }
        public int di() { return ((ipm80au)this).e; }
        /// <summary>
        /// A negative timeout clamps to 0. A value of 0 means connecting, sending and reading wait
        /// without limit.
        /// </summary>
        public void bd(int seconds) { ((ipm80au)this).e = seconds < 0 ? 0 : seconds; }
        public ipm80a9 c7() { return firewall; }
        public void a(ipm80a9 value) { firewall = value; }
        public void s(int size)
        {
            if (size < 256) throw new ipm80o(201, "Invalid buffer size: " + size + ".");
            bufferSize = size;
        }
        public int c6() { return bufferSize; }
        /// <summary>
        /// Null selects ipm80h4.b, not the default ipm80h4.k. An empty terminator makes Deliver
        /// hand on data without line splitting.
        /// </summary>
        public void e(byte[] terminator) { eol = terminator == null ? ipm80h4.b : terminator; }
        public byte[] cx() { return eol; }
        public int cp() { return sslStartMode; }
        public String c3() { return spn; }
        public String dx() { return ((ipm80h4)this).s.e(); }
        protected internal bool cz() { return closeStreams; }
        public bool cv() { return socket != null; }

        /// <summary>Start of an action: no pending error, no interruption.</summary>
        internal void v()
        {
            ((ipm80h4)this).t = null;
            interrupted = false;
        }

        /// <summary>End of an action: wakes the threads waiting on the engine.</summary>
        internal void bi() { ipm80gg.a(((ipm80h4)this).w); }

        /// <summary>Interrupts the running action by closing the connection.</summary>
        public void dn()
        {
            // This is set before closing so the failing read or write reports "Operation
            // interrupted" rather than a timeout or lost connection.
            interrupted = true;
            // wait true gives Close(false), a graceful shutdown.
            a(false, true);
        }

        public void be() { dn(); }

        /// <summary>The wait for an answer starts again (the given seconds ago): traffic keeps the call alive.</summary>
        internal void w(int seconds) { a1(seconds); }

        /// <summary>Serves what has arrived, then lets the window messages run.</summary>
        public void dh()
        {
            // Buffered data is served first. A read happens only when bytes are already available,
            // so dh does not block. socket is checked again because av may have closed the
            // connection.
            if (delivering && socket != null && !Deliver() && socket != null && socket.Available > 0) dl();
            ipm80gg.a(this, 0);
        }

        /// <summary>Connects (true) or closes the connection (false).</summary>
        internal void a(bool connect, bool wait)
        {
            if (connect) Open(); else Close(!wait, "Connection closed.");
        }

        public void k(bool abort) { Close(abort, "Disconnected."); }

        private void Open()
        {
            if (socket != null) return;
            // The start mode is copied at each connect, so a changed SSLStartMode takes effect on
            // the next connection.
            b9();
            // The firewall is used only when its type is nonzero and its host is set. The socket
            // then goes to the firewall, and remoteHost is passed to Negotiate.
            bool viaFirewall = firewall != null && firewall.h() != 0 && firewall.g().Length > 0;
            string host = viaFirewall ? firewall.g() : remoteHost;
            int port = viaFirewall ? firewall.e() : remotePort;
            if (host.Length == 0) throw new ipm80o(116, "RemoteHost is not set.");
            Socket s = null;
            try
            {
                IPAddress address;
                if (!IPAddress.TryParse(host, out address))
                {
                    // Only the first resolved address is tried. A lookup failure becomes 11001,
                    // reported as "Host not found."
                    try { address = Dns.GetHostAddresses(host)[0]; }
                    catch (Exception) { throw new SocketException(11001); }
                }
                s = new Socket(address.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                s.NoDelay = true;
                IPAddress local;
                // Port 0 binds the chosen local address to any free port.
                if (localHost.Length > 0) s.Bind(new IPEndPoint(IPAddress.TryParse(localHost, out local) ? local : Dns.GetHostAddresses(localHost)[0], 0));
                IAsyncResult pending = s.BeginConnect(address, port, null, null);
                // Without a timeout the connect waits as long as the system allows. A missed
                // deadline becomes 10060, "Connection timed out."
                if (di() > 0 && !pending.AsyncWaitHandle.WaitOne(di() * 1000)) throw new SocketException(10060);
                s.EndConnect(pending);
            }
            catch (SocketException se)
            {
                if (s != null) s.Close();
                int code = se.ErrorCode != 0 ? se.ErrorCode : (int)se.SocketErrorCode;
                // For example: "[10061] Connection refused. (host:25)".
                string text = "[" + code + "] " + SocketText(code, se.Message) + " (" + host + ":" + port + ")";
                ca(code, text);
                throw new ipm80o(code, text);
            }
            // The socket is kept only after the connect succeeded, so cv() stays false after a
            // failed attempt.
            socket = s;
            stream = new NetworkStream(s, true);
            inCount = 0;
            try
            {
                if (viaFirewall) ipm80fk.Negotiate(stream, firewall, remoteHost, remotePort, di());
            }
            catch (Exception ex)
            {
                // A null reason closes silently, so no disconnect event follows for a connection
                // never reported as connected.
                Close(true, null);
                // ipm80o errors pass unchanged; any other error is wrapped as 277.
                ipm80o error = ex as ipm80o ?? new ipm80o(ex, 277, "Firewall error: " + ex.Message);
                ca(error.a(), error.b());
                throw error;
            }
            if (firewall != null) firewall.b(true);
            oc = false;
            ca(0, "OK");
            cg("Remote host connected", 0, "Connected to " + remoteHost + ":" + remotePort + ".", "");
            // Mode 1 starts TLS right after connecting. Other modes leave it to a command or to
            // the engine.
            if (az == 1) c5();
        }

        private static string SocketText(int code, string message)
        {
            switch (code)
            {
                case 10060: return "Connection timed out.";
                case 10061: return "Connection refused.";
                case 11001: return "Host not found.";
                default: return message;
            }
        }

        private void Close(bool abort, string why)
        {
            Socket s = socket;
            if (s == null) return;
            // The socket is cleared first, so a nested Close returns at once and cv() is false
            // while the events below run.
            socket = null;
            // An abort skips Shutdown. Each step has its own try, so one failure does not stop the
            // rest.
            try { if (!abort) s.Shutdown(SocketShutdown.Both); } catch (Exception) { }
            try { stream.Close(); } catch (Exception) { }
            try { s.Close(); } catch (Exception) { }
            stream = null;
            inCount = 0;
            oc = false;
            if (firewall != null) firewall.b(false);
            // A null reason means no events.
            if (why == null) return;
            cb(0, why);
            cg("Remote host disconnected", 0, why, "");
        }

        /// <summary>Starts TLS on the open connection, checking the server's certificate.</summary>
        public void c5()
        {
            if (socket == null) throw new ipm80o(107, "Not connected.");
            // Once TLS is on, further calls do nothing.
            if (oc) return;
            sslError = null;
            // false lets closing the TLS stream close the network stream, and with it the socket.
            SslStream ssl = new SslStream(stream, false, AcceptServer);
            try
            {
                // The handshake is bounded by the same timeout as the other I/O.
                stream.ReadTimeout = stream.WriteTimeout = di() > 0 ? di() * 1000 : System.Threading.Timeout.Infinite;
                ssl.AuthenticateAsClient(remoteHost, null, SslProtocols.Tls12 | SslProtocols.Tls11 | SslProtocols.Tls, false);
            }
            catch (Exception ex)
            {
                Close(true, null);
                // The reason recorded by AcceptServer is more specific than the handshake
                // exception, so it is preferred.
                string text = sslError != null ? sslError : "SSL handshake failed: " + ex.Message;
                cg("SSL handshake", 270, text, "");
                throw new ipm80o(270, text);
            }
            stream = ssl;
            // Later reads and writes go through TLS. Bytes buffered before the handshake are
            // discarded.
            inCount = 0;
            oc = true;
            cg("SSL handshake", 0, "Secure connection established (" + ssl.SslProtocol + ").", "");
        }

        /// <summary>
        /// A certificate the platform trusts is accepted; otherwise the SSLAcceptServerCert setting decides:
        /// "*" accepts any, else it names a certificate file (PEM or DER) or the SHA-1 thumbprint to accept.
        /// </summary>
        private bool AcceptServer(Object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
        {
            // A certificate with no policy errors is accepted whatever the setting says.
            if (errors == SslPolicyErrors.None) return true;
            string accept = acceptServerCert;
            if (certificate != null && accept.Length > 0)
            {
                if (accept == "*") return true;
                // Spaces are removed first, so a thumbprint copied with spaces between byte pairs
                // still matches.
                if (ipm80dl.c(accept.Replace(" ", ""), certificate.GetCertHashString())) return true;
                try
                {
                    if (File.Exists(accept))
                    {
                        string text = File.ReadAllText(accept);
                        int begin = text.IndexOf("-----BEGIN CERTIFICATE-----");
                        // 27 is the length of the BEGIN line. The base64 between it and "-----END"
                        // is decoded; a file without that line is read as DER.
                        byte[] der = begin < 0 ? File.ReadAllBytes(accept) : Convert.FromBase64String(text.Substring(begin + 27, text.IndexOf("-----END", begin) - begin - 27));
                        byte[] raw = certificate.GetRawCertData();
                        // Any error reading or decoding the file leaves the certificate not
                        // accepted.
                        if (raw.Length == der.Length && ipm80ee.a(raw, der)) return true;
                    }
                }
                catch (Exception) { }
            }
            // c5 uses this text as its error message.
            sslError = "Server certificate not accepted (" + errors + "): " + (certificate == null ? "none" : certificate.Subject) + ".";
            cg("SSL server authentication", 271, sslError, certificate == null ? "" : certificate.GetCertHashString());
            return false;
        }

        /// <summary>Sends the bytes; mode 1 is a command, other modes are data reported by h().</summary>
        internal void a(byte[] data, int offset, int count, int mode)
        {
            if (socket == null) throw new ipm80o(107, "Not connected.");
            try
            {
                stream.WriteTimeout = di() > 0 ? di() * 1000 : System.Threading.Timeout.Infinite;
                stream.Write(data, offset, count);
            }
            catch (Exception ex)
            {
                // Any send failure closes the connection, and an interruption takes precedence
                // over a timeout.
                bool timedOut = IsTimeout(ex);
                Close(true, null);
                if (interrupted) throw new ipm80o(114, "Operation interrupted.");
                throw timedOut ? new ipm80o(201, "Timeout.") : new ipm80o(10054, "Error sending data: " + ex.Message);
            }
            // Commands (mode 1) are not reported to h.
            if (mode != 1) h(count, data);
        }

        internal void b(byte[] data, int mode) { a(data, 0, data.Length, mode); }

        /// <summary>Turns the delivery of incoming data to av() on or off.</summary>
        internal void p(bool on) { delivering = on; }

        /// <summary>The wait for an answer starts the given seconds ago.</summary>
        internal void a1(int seconds) { waitStart = DateTime.Now.AddSeconds(-seconds); }

        /// <summary>Hands on what is buffered, or waits for data within the timeout and hands it on.</summary>
        internal void dl()
        {
            if (Deliver() || socket == null) return;
            int read;
            try
            {
                // The remaining time is the timeout minus the time since waitStart. For example,
                // timeout 60 with 45 s passed gives a read timeout of 15000 ms. If nothing is
                // left, a timeout is raised without reading.
                int left = di() * 1000 - (int)(DateTime.Now - waitStart).TotalMilliseconds;
                if (di() > 0 && left <= 0) throw new IOException("timeout", new SocketException(10060));
                stream.ReadTimeout = di() > 0 ? left : System.Threading.Timeout.Infinite;
                // The buffer doubles whenever less than 4096 bytes are free, so each read has at
                // least that much room. For example, 8192 with 5000 held becomes 16384. It never
                // shrinks.
                if (inBuffer.Length - inCount < 4096) Array.Resize(ref inBuffer, inBuffer.Length * 2);
                read = stream.Read(inBuffer, inCount, inBuffer.Length - inCount);
            }
            catch (Exception ex)
            {
                if (interrupted) throw new ipm80o(114, "Operation interrupted.");
                // A timeout leaves the connection open. Any other error closes it and returns
                // normally.
                if (IsTimeout(ex)) throw new ipm80o(201, "Timeout.");
                Close(true, "Connection lost: " + ex.Message);
                return;
            }
            if (read <= 0)
            {
                // At end of stream an unfinished line is handed on with complete false, before the
                // close events.
                if (inCount > 0 && delivering) { byte[] rest = ipm80dl.h(inBuffer, 0, inCount); inCount = 0; av(rest, false); }
                Close(true, "Remote host closed the connection.");
                return;
            }
            // Each received chunk restarts the timeout window.
            waitStart = DateTime.Now;
            inCount += read;
            Deliver();
        }

        private static bool IsTimeout(Exception ex)
        {
            SocketException se = (ex as SocketException) ?? (ex.InnerException as SocketException);
            return se != null && (se.SocketErrorCode == SocketError.TimedOut || se.SocketErrorCode == SocketError.WouldBlock || se.ErrorCode == 10060);
        }

        /// <summary>Hands whole lines (or, without a line end, the data) to av() while delivery is on.</summary>
        private bool Deliver()
        {
            bool any = false;
            int limit = nk.n;
            while (delivering && inCount > 0)
            {
                int end = eol.Length == 0 ? -1 : ipm80ee.b(inBuffer, eol, 0, inCount);
                byte[] piece;
                // A line is complete only if its end lies within the counted block.
                bool complete = end >= 0 && (limit <= 0 || end <= limit);
                if (complete) piece = ipm80dl.h(inBuffer, 0, end);
                else if (end >= 0 || eol.Length == 0 || (ay() > 0 && inCount >= ay())) piece = ipm80dl.h(inBuffer, 0, limit > 0 ? Math.Min(limit, inCount) : inCount);
                else break;
                int used = complete ? end + eol.Length : piece.Length;
                // Unused bytes move to the front of the buffer before av runs, so av sees a
                // consistent state.
                Buffer.BlockCopy(inBuffer, used, inBuffer, 0, inCount - used);
                inCount -= used;
                any = true;
                av(piece, complete);
                // Only the local copy counts down, line end included; nk.n is left as it is.
                // Because delivering is checked each round, av can stop delivery mid-buffer.
                if (limit > 0 && (limit -= used) <= 0) break;
            }
            return any;
        }

        /// <summary>Integrated authentication tokens (NTLM, Kerberos) need the Windows security packages.</summary>
        internal String a(String package, String user, String password, String target, String challenge)
        {
            throw new ipm80o(10000, package + " authentication needs the Windows security support provider, not available on " + ipm80fl.b() + ".");
        }

        internal String e(String challenge, String user)
        {
            throw new ipm80o(10000, "Kerberos authentication needs the Windows security support provider, not available on " + ipm80fl.b() + ".");
        }

        /// <summary>Events of a connection it owns (ipm80bt) or queued for its thread (ipm80it), handed to its own hooks.</summary>
        public void e(byte[] data, bool complete) { av(data, complete); }
        public void cq() { cb(0, "Remote host closed the connection."); }
        public void c(ipm80o error) { ca(error.a(), error.b()); }
        public void f(ipm80o error) { cb(error.a(), error.b()); }
        public void e(ipm80o error) { g(error); }
        public void b(ipm80o error) { d(error); }
        /// <summary>
        /// The error is reported, then the connection is aborted.
        /// </summary>
        public void a(ipm80o error) { d(error); k(true); }
        public void a(String tag, ipm80o error) { dv(error.a(), tag + " " + error.b()); }
        public void a(ipm80o error, Object context, Object arg) { cg("" + context, error.a(), error.b(), "" + arg); }
        public void am(String headers) { av(ipm80dl.f(headers), true); }
        public void a(byte[] data, String message, String info, String headers, bool[] cancel)
        {
            if (headers != null) am(headers);
            // cancel[0] suppresses the data, but the headers are still delivered.
            if (cancel == null || !cancel[0]) av(data, true);
        }

        public override void Dispose()
        {
            // Dispose closes silently, without disconnect events.
            Close(true, null);
            base.Dispose();
        }

        /// <summary>Opens the way to host:port through the firewall: 1 HTTP tunnel, 2 SOCKS4, 3 SOCKS5.</summary>
        private static void Negotiate(Stream s, ipm80a9 fw, string host, int port, int timeout)
        {
            s.ReadTimeout = s.WriteTimeout = timeout > 0 ? timeout * 1000 : System.Threading.Timeout.Infinite;
            string user = ipm80dl.j(fw.c()), password = ipm80dl.j(fw.f());
            byte[] reply;
            switch (fw.h())
            {
                case 1:
                    string request = "CONNECT " + host + ":" + port + " HTTP/1.1\r\nHost: " + host + ":" + port + "\r\n";
                    // The value of fw.b() is sent after "Basic" as it stands.
                    if (ipm80dl.j(fw.b()).Length > 0) request += "Proxy-Authorization: Basic " + fw.b() + "\r\n";
                    Send(s, ipm80dl.f(request + "\r\n"));
                    string status = null, line;
                    while ((line = ReadLine(s)).Length > 0) if (status == null) status = line;
                    string[] parts = ipm80dl.j(status).Split(' ');
                    // The second word must be 200, as in "HTTP/1.1 200 Connection established".
                    if (parts.Length < 2 || parts[1] != "200") throw new ipm80o(277, "Firewall error: " + status);
                    break;
                case 2:
                    // SOCKS4 carries only an IPv4 address, resolved here rather than by the
                    // firewall.
                    IPAddress ip = Array.Find(Dns.GetHostAddresses(host), a => a.AddressFamily == AddressFamily.InterNetwork);
                    if (ip == null) throw new ipm80o(278, "SOCKS4 firewall needs an IPv4 address for " + host + ".");
                    // The request is version 4, command 1, then the port high byte first (1080
                    // gives 0x04 0x38), the address, the user ID and a closing 0.
                    ipm80ee r4 = new ipm80ee().a((byte)4).a((byte)1).a((byte)(port >> 8)).a((byte)port);
                    r4.d(ip.GetAddressBytes()).d(ipm80dl.f(user)).a((byte)0);
                    Send(s, r4.e());
                    reply = Read(s, 8);
                    // Reply byte 1 is 90 when the request is granted.
                    if (reply[1] != 90) throw new ipm80o(278, "SOCKS4 firewall refused the connection (" + reply[1] + ").");
                    break;
                case 3:
                    bool auth = user.Length > 0;
                    // This offers method 0 (none) and, when a user is set, method 2 (user and
                    // password).
                    Send(s, auth ? new byte[] { 5, 2, 0, 2 } : new byte[] { 5, 1, 0 });
                    reply = Read(s, 2);
                    if (reply[1] == 2)
                    {
                        // This is the version 1 subnegotiation: each of user and password is
                        // preceded by its length.
                        Send(s, new ipm80ee().a((byte)1).a((byte)user.Length).d(ipm80dl.f(user)).a((byte)password.Length).d(ipm80dl.f(password)).e());
                        if (Read(s, 2)[1] != 0) throw new ipm80o(279, "SOCKS5 firewall authentication failed.");
                    }
                    else if (reply[1] != 0) throw new ipm80o(279, "SOCKS5 firewall asks for an unsupported authentication.");
                    byte[] name = ipm80dl.f(host);
                    // Address type 3 sends the host name, so the firewall resolves it.
                    Send(s, new ipm80ee().a((byte)5).a((byte)1).a((byte)0).a((byte)3).a((byte)name.Length).d(name).a((byte)(port >> 8)).a((byte)port).e());
                    reply = Read(s, 4);
                    if (reply[1] != 0) throw new ipm80o(278, "SOCKS5 firewall refused the connection (" + reply[1] + ").");
                    // This skips the bound address and port: type 1 is 4+2 bytes, type 4 is 16+2,
                    // and type 3 reads a length byte first and then that length plus 2.
                    Read(s, reply[3] == 1 ? 6 : reply[3] == 4 ? 18 : Read(s, 1)[0] + 2);
                    break;
            }
        }

        private static void Send(Stream s, byte[] data) { s.Write(data, 0, data.Length); }

        private static byte[] Read(Stream s, int count)
        {
            byte[] data = new byte[count];
            for (int got = 0, n; got < count; got += n)
            {
                // Read loops until exactly count bytes arrive; an end of stream first gives 277.
                if ((n = s.Read(data, got, count - got)) <= 0) throw new ipm80o(277, "Firewall closed the connection.");
            }
            return data;
        }

        private static string ReadLine(Stream s)
        {
            ipm80ee line = new ipm80ee();
            // The line ends at LF, and CR bytes are dropped.
            for (byte b; (b = Read(s, 1)[0]) != 10; ) if (b != 13) line.a(b);
            return line.f();
        }
    }
}
