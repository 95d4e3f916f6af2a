/*
 * Builds and reads S/MIME messages: it encrypts, signs (detached or opaque), signs then encrypts,
 * decrypts, verifies, decrypts then verifies, and lists the recipients of PKCS#7 enveloped data,
 * and it handles the related configuration settings. The public entry methods each pass an
 * operation code to a(int). That method creates in-memory streams through dt() when the caller set
 * none, runs the operation, and then lets du() close those streams and copy the output into akz.
 * The operations share state through fields: alb is the input, alc the output, akn the current
 * header list, akv the saved inner header text, aki/akj the digest selection, ako the recipient
 * certificates and ak the signing or decrypting identity. When UseCryptoAPI (base.p) is on, almost
 * every step is handed to the base class. Error and recipient events are forwarded to the owner,
 * but only when it implements ipm80dw.
 */
using System;
using nsoftware.core.j2cs;
using System.IO;
using System.Collections;
using System.Collections.Generic;

namespace nsoftware.core {
    class ipm80is : ipm80id, ipm80dw {
        /// <summary>
        /// Receives the dv/dw callbacks; it stays null when the owner does not implement ipm80dw,
        /// and those events are then dropped.
        /// </summary>
        private ipm80dw listener = null;
        public ipm80is(object owner, object context) : base(owner, context) {
            if (owner is ipm80dw)
                listener = (ipm80dw)owner;
            else
                listener = null;
        }
        /// <summary>
        /// Public entry point for configuration; it only forwards to dk.
        /// </summary>
        public string a(ipm80f4 setting) {
            return dk(setting);
        }
        /// <summary>
        /// Reads or writes one named setting. When setting.b() is true, the current value comes
        /// back as a string. Otherwise the value is taken from the setting and "" is returned.
        /// Names not handled here go to the base class.
        /// </summary>
        protected internal override string dk(ipm80f4 setting) {
            // This setting is refused under the Crypto API for both reading and writing, because
            // the check runs before the read/write branch.
            if (setting.a("GenerateSignatureTimestamp")) {
                if (base.p) {
                    throw new ipm80o(204, "Generating timestamps is not configurable when using the Crypto API.");
                }
                // "" + bool produces "True" or "False", so reads of boolean settings return those
                // strings.
                if (!setting.b())
                    base.k = setting.h();
                else
                    return "" + base.k;
            }
            else if (setting.a("IncludeHeaders")) {
                if (!setting.b())
                    base.n = setting.h();
                else
                    return "" + base.n;
            }
            else if (setting.a("UseOldCore")) {
                // Reading UseOldCore always returns "False". Writing it is accepted but has no
                // effect and falls through to the final return "".
                if (setting.b())
                    return "" + false;
            }
            else if (setting.a("RecipientCert")) {
                // akx and aky are only consulted by the decrypt path a(), where they choose which
                // recipient identity is matched against the message.
                if (!setting.b())
                    akx = setting.f();
                else
                    return akx;
            }
            else if (setting.a("RecipientCertFile")) {
                if (!setting.b())
                    aky = setting.f();
                else
                    return aky;
            }
            else if (setting.a("ParseInternalHeaders")) {
                // o is the default passed to DecryptToOutput by dq(), which controls whether the
                // headers inside the decrypted content are parsed into akn.
                if (!setting.b())
                    o = setting.h();
                else
                    return "" + o;
            }
            else if (setting.a("UseCryptoAPI")) {
                // Switching this changes every operation below, because each one checks base.p
                // first and delegates to the base class when it is set.
                if (!setting.b())
                    base.p = setting.h();
                else
                    return "" + base.p;
            }
            else if (setting.a("CSP")) {
                // CSP is refused unless the Crypto API is on, for both reading and writing.
                if (!base.p) {
                    throw new ipm80o(204, "Getting the CSP is not available when not using the Crypto API.");
                }
                if (!setting.b())
                    f(setting.c());
                else
                    return af();

            }
            else
                return base.dk(setting);
            // Every write that is handled here ends with an empty string result.
            return "";
        }
        /// <summary>
        /// A stream set here is left in place by dt() and is not closed by du(), because akk stays
        /// false for it.
        /// </summary>
        public void a(ipm80g input) {
            alb = input;
        }
        /// <summary>
        /// The same ownership rule applies to the output: du() closes only an alc that dt() created
        /// itself.
        /// </summary>
        public void b(ipm80g output) {
            alc = output;
        }
        /// <summary>
        /// Adds a recipient certificate to ako; dn() and dp() encrypt the session key once for each
        /// entry.
        /// </summary>
        public void a(byte[] certificate) {
            ipm80d2 cert = new ipm80d2(certificate);
            ako.Add(cert);
        }
        /// <summary>
        /// Runs operation 2, encryption through dn().
        /// </summary>
        public void h() {
            a(2);
        }
        public void n() {
            a(3);
        }
        /// <summary>
        /// Runs operation 4, signing then encrypting through dp().
        /// </summary>
        public void g() {
            a(4);
        }
        /// <summary>
        /// Runs operation 5, decryption through dq().
        /// </summary>
        public void f() {
            a(5);
        }
        /// <summary>
        /// Runs operation 6, signature verification through dr().
        /// </summary>
        public void d() {
            a(6);
        }
        /// <summary>
        /// Runs operation 7, decryption then verification through ds().
        /// </summary>
        public void l() {
            a(7);
        }
        /// <summary>
        /// Runs operation 1, which calls w() and returns early.
        /// </summary>
        public void m() {
            a(1);
        }
        /// <summary>
        /// Clears both stored digests before each operation, so values left over from an earlier
        /// verification do not survive.
        /// </summary>
        internal void c() {
            ad = ala = ipm80h4.b;
        }
        /// <summary>
        /// Shared driver for every operation. It records the code in ake, prepares the streams,
        /// dispatches, and on success releases the streams and resets ake to 0.
        /// </summary>
        internal void a(int operation) {
            c();
            ake = operation;
            // Only codes 0 and 1 skip dt(), so every other code, including unknown ones, gets the
            // default streams.
            if (operation < 0 || operation > 1)
                dt();
            try {
                switch (operation) {
                    // Codes 0 and 1 return straight from the switch, which skips du() and leaves
                    // ake set.
                    case 0:
                    case 1:
                        w();
                        return;
                    case 2:
                        dn();
                        break;
                    case 3:
                        @do();
                        break;
                    case 4:
                        dp();
                        break;
                    case 5:
                        dq();
                        break;
                    case 6:
                        dr();
                        break;
                    case 7:
                        ds();
                        break;
                    case 8:
                        e();
                        break;
                    default: break;
                }
            }
            catch (ipm80o ex) {
                // On failure, in non-Crypto-API mode only the streams that dt() created are closed
                // and dropped. Errors from closing are swallowed so that the original exception
                // still propagates.
                if (base.p) {
                    base.du();
                } else {
                    try {
                        if ( akk ) {
                            alb.d0();
                            alb = null;
                        }
                        if ( akl ) {
                            alc.d0();
                            alc = null;
                        }
                    } catch (Exception )
                    {
                    }
                }
                throw ex;
            }
            // Runs only on success. For internally created output streams it moves the produced
            // bytes into akz.
            du();
            ake = 0;
        }
        /// <summary>
        /// File-to-file decryption. It opens both files, streams the plaintext across without
        /// parsing inner headers, and always closes both streams.
        /// </summary>
        public override void dl(string inputFile, string outputFile) {
            if (base.p) {
                base.dl(inputFile, outputFile);
                return;
            }
            try {
                // The decrypting identity must be present before any file is opened.
                k();
                alb = new ipm80c(inputFile);
                alc = new nsoftware.core.j2cs.ipm80d(outputFile);
                try {
                    DecryptToOutput(false);
                } finally {
                    if (alb != null)
                        alb.d0();
                    if (alc != null)
                        alc.d0();
                }
            }
            catch (System.IO.IOException ex) {
                // File I/O failures are reported as error 303 carrying the underlying message.
                throw new ipm80o(303, "An I/O exception has occurred: " + ipm80o.c(ex));
            }
        }

        /// <summary>
        /// File-to-file encryption where the only recipient is the certificate of the current
        /// identity ak, instead of the ako list.
        /// </summary>
        public override void dm(string inputFile, string outputFile) {
            if (base.p) {
                base.dm(inputFile, outputFile);
                return;
            }
            ipm80g input = null;
            ipm80g output = null;
            try {
                // Without an identity there is no certificate to encrypt to, so error 199 is
                // raised before any file is touched.
                if (ak == null) {
                    throw new ipm80o(199, "No certificate was specified.");
                }
                input = new ipm80c(inputFile);
                output = new nsoftware.core.j2cs.ipm80d(outputFile);
                byte[][] certificates = new byte[1][];
                certificates[0] = ak.q();
                // The returned stream is the cipher writer. The envelope header has already been
                // written to the file, and what is written next becomes encrypted content.
                output = a(output, ipm80h4.b, certificates, 1, akt, akf, true);
                int count;
                byte[] buffer = new byte[65536];
                // Copies the input in 64 KB chunks until a0 returns zero or less.
                while ((count = input.a0(buffer)) > 0) {
                    output.dz(buffer, 0, count);
                }
            }
            catch (IOException ex) {
                throw new ipm80o(303, "An I/O exception has occurred: " + ipm80o.c(ex));
            }
            finally {
                // The cipher writer is closed before the input. Close errors on either stream are
                // ignored so that one failure does not stop the other close.
                if (output != null)
                    try {
                        output.d0();
                    }
                    catch (IOException) {
                        ;
                    }
                if (input != null)
                    try {
                        input.d0();
                    }
                    catch (IOException) {
                        ;
                    }
            }
        }
        /// <summary>
        /// Runs operation 8, recipient listing, through e().
        /// </summary>
        public void i() {
            a(8);
        }
        /// <summary>
        /// Lists every recipient of an enveloped message through dw() without decrypting anything.
        /// Any failure is reported as error 192.
        /// </summary>
        public void e() {
            // The input is always read through a Base64 decoder before the PKCS#7 structure is
            // parsed.
            alb = new Base64DecodingReader(alb);
            try {
                ipm80i5 contentInfo = new ipm80i5();
                ipm80cd reader = null;
                try {
                    reader = new ipm80cd(alb, alc);
                    contentInfo.eq(reader);
                }
                catch (Exception) {
                    throw new ipm80o(193, "Data is not valid PKCS7 encrypted data.");
                }
                // These three checks reject content that is not enveloped data, an unexpected
                // inner content type, and an envelope with no recipient entries.
                if (!(contentInfo.b.aez is ipm80hb))
                    throw new ipm80o(193, "Data is not encrypted data!");
                ipm80hb envelope = (ipm80hb)contentInfo.b.aez;
                if (!envelope.c.a.a.Equals(ipm80ff.g))
                    throw new ipm80o(193, "Unrecognized encrypted content type.");
                if (envelope.b.a() == 0) {
                    throw new ipm80o(192, "No RecipientInfos specified!");
                }
                for (int r = 0; r < envelope.b.a(); r++) {
                    byte[] serialBytes = envelope.b.a(r).b.b.a;
                    // The serial is rendered in upper-case hex and padded to an even length. For
                    // example, "ABC" becomes "0ABC".
                    string serial = new ipm80eh(1, serialBytes).l(16).ToUpper();
                    serial = serial.Length % 2 == 1 ? "0" + serial : serial;
                    nsoftware.core.j2cs.ipm80i names = envelope.b.a(r).b.a.a.aew;
                    string issuer = ipm80h4.km;
                    for (int n = 0; n < names.a(); n++) {
                        ipm80dq name = (ipm80dq)names.d(n);
                        nsoftware.core.j2cs.ipm80i attributes = name.aev;
                        for (int t = 0; t < attributes.a(); t++) {
                            ipm80a5 attribute = (ipm80a5)attributes.d(t);
                            string attributeType = attribute.a.a;
                            string attributeValue = ipm80dl.b((byte[])attribute.b.jd);
                            // Attribute type identifiers found in the am table are replaced by
                            // their mapped names; the rest are kept as they are.
                            if (ipm80gg.a((IDictionary)am, attributeType) != null) {
                                attributeType = (string)ipm80gg.a((IDictionary)am, attributeType);
                            }
                            // Each attribute is put in front of the text built so far, so the last
                            // attribute read comes first. The parts are joined with CRLF.
                            issuer = attributeType + "=" + attributeValue + (issuer.Length > 0 ? "\r\n" + issuer : issuer);
                        }
                    }
                    // One event is raised for each recipient entry, in envelope order.
                    dw(issuer, serial);
                }
            }
            catch (Exception ex) {
                string message = "Unable to decrypt message: " + ipm80o.c(ex);
                throw new ipm80et(192, message);
            }
        }
        /// <summary>
        /// Encrypts alb into alc as an enveloped-data message for every certificate in ako.
        /// </summary>
        public override void dn() {
            if (base.p) {
                base.dn();
                return;
            }
            // Stops unless at least one recipient certificate is usable.
            p();
            // With no caller headers, a plain-text content type and 8bit encoding are assumed for
            // the inner part.
            if (akn.a() == 0) {
                akn.Add(new ipm80dz("Content-Type", "text/plain; charset=\"iso-8859-1\""));
                akn.Add(new ipm80dz("Content-Transfer-Encoding", "8bit"));
            }
            ipm80g target = alc;
            byte[] prefix = ipm80h4.b;
            try {
                // akv keeps the inner header text before akn is replaced by the outer S/MIME
                // headers below.
                akv = q();
                // When akm is set, the inner headers followed by ipm80h4.k are encrypted in front
                // of the body. Without akm the plaintext is the body alone.
                if (akm) {
                    prefix = new ipm80ee().d(ipm80dl.e(akv)).d(ipm80h4.k).e();
                }
                akn.Clear();
                akn.Add(new ipm80dz("Mime-Version", "1.0"));
                akn.Add(new ipm80dz("Content-Type", "application/pkcs7-mime; smime-type=enveloped-data; name=\"smime.p7m\""));
                if (akg) {
                    akn.Add(new ipm80dz("Content-Transfer-Encoding", "base64"));
                }
                akn.Add(new ipm80dz("Content-Disposition", "attachment; filename=\"smime.p7m\""));
                // With IncludeHeaders on, the outer headers are written in clear text ahead of the
                // encoded envelope, and akn is emptied afterwards.
                if (base.n) {
                    alc.dy(ipm80dl.f(q() + "\r\n"));
                    akn.Clear();
                }
                // The Base64 writer is placed between the envelope builder and alc, so everything
                // after the headers is encoded.
                if (akg) {
                    target = new Base64EncodingWriter(alc);
                }
                byte[][] certificates = new byte[ako.a()][];
                for (int i = 0; i < ako.a(); i++)
                    certificates[i] = ((ipm80d2)(ako.b(i))).q();
                // From here on, target is the cipher writer. Closing it after the copy completes
                // the encrypted stream.
                target = a(target, prefix, certificates, ako.a(), akt, akf, true);
                try {
                    int count;
                    byte[] buffer = new byte[65536];
                    while ((count = alb.a0(buffer)) > 0) {
                        target.dz(buffer, 0, count);
                    }
                    target.d0();
                }
                catch (IOException ) {
                    // Failures while copying or closing are reported as error 220 instead of a raw
                    // I/O error.
                    throw new ipm80o(220, "Unable to encrypt stream.");
                }
            }
            catch (IOException ex) {
                throw new ipm80o(ex);
            }
        }

        /// <summary>
        /// Signs alb into alc. The flag base.j picks a detached multipart/signed message or an
        /// opaque signed-data message.
        /// </summary>
        public override void @do() {
            if (base.p) {
                base.@do();
                return;
            }
            k();
            // ald is reset to hold two parts, and the first part describes the signed content.
            ald.e(5);
            ald.c("");
            ald.j().Add(new ipm80ef());
            ald.j().Add(new ipm80ef());
            // With no caller headers, the first part gets a text/plain type. Otherwise it takes
            // the current header text from q().
            if (akn.a() == 0) {
                ald.b(0).a(0);
                ald.b(0).l("text/plain");
                ald.b(0).e("charset=\"iso-8859-1\"");
            }
            else {
                ald.b(0).a(3);
                ald.b(0).f(q());
            }
            // akv holds the headers of the signed part. Both signing paths use it: the detached
            // path always, the opaque path only when akm is set.
            akv = ald.b(0).d();
            // Both digest flags are cleared; the detached path sets one of them again from aku.
            akj = aki = false;
            if (base.j) {
                a(alb, alc);
            }
            else {
                a(alb, alc, true, true);
            }
        }
        /// <summary>
        /// Writes a multipart/signed message. The body goes through an ipm80fc writer that receives
        /// the boundary, akv, the digest flags, the digest context aj and the signing key material.
        /// </summary>
        public void a(ipm80g input, ipm80g output) {
            string micAlg = ipm80h4.km;
            string boundary = b();
            // Only the two algorithms checked here are accepted. For example, aku equal to
            // ipm80ff.aj gives micalg=sha1 and sets akj.
            if (aku.Equals(ipm80ff.aj)) {
                micAlg = "sha1";
                akj = true;
            }
            else if (aku.Equals(ipm80ff.ad)) {
                micAlg = "md5";
                aki = true;
            }
            else {
                throw new ipm80o(194, "Unrecognized hash algorithm.");
            }
            akn.Clear();
            akn.Add(new ipm80dz("MIME-Version", "1.0"));
            akn.Add(new ipm80dz("Content-Type", "multipart/signed; protocol=\"application/pkcs7-signature\"; micalg=" + micAlg + "; boundary=\"" + boundary + "\""));
            // The outer headers go straight to the output, ahead of the multipart body, and akn is
            // emptied afterwards.
            if (base.n) {
                try {
                    output.dy(ipm80dl.e(q() + "\r\n"));
                    akn.Clear();
                }
                catch (System.IO.IOException ex) {
                    throw new ipm80o(ex);
                }
            }
            // j() must run after the flags are set, because it starts only the digests those flags
            // select.
            j();
            try {
                // The certificate chain is included only when base.m is set; otherwise null is
                // passed.
                ipm80d2[] chain = base.m ? ak.n() : null;
                output = new ipm80fc(output, ipm80dl.f("--" + boundary), ipm80dl.f(akv), aki, akj, aj, false, akh, ak.o(), ak.t(), ak.q(), aku, base.l, base.k, chain, this);
            }
            catch (System.IO.IOException) {
                throw new ipm80o(220, "Unable to sign message.");
            }
            try {
                int count;
                byte[] buffer = new byte[4096];
                // The input is copied in 4 KB chunks, and closing the writer is what finishes the
                // multipart output.
                while ((count = input.a0(buffer)) > 0) {
                    output.dz(buffer, 0, count);
                }
                output.d0();
            }
            catch (System.IO.IOException ioe) {
                throw new ipm80o(ioe);
            }
        }
        /// <summary>
        /// Writes opaque signed data through Pkcs7Signature.SignData. writeHeaders controls whether
        /// akn is rebuilt with signed-data headers, and encoderFlag is passed to the Base64 writer.
        /// </summary>
        public void a(ipm80g input, ipm80g output, bool writeHeaders, bool encoderFlag) {
            if (writeHeaders) {
                akn.Clear();
                akn.Add(new ipm80dz("Mime-Version", "1.0"));
                akn.Add(new ipm80dz("Content-Type", "application/pkcs7-mime; smime-type=signed-data; name=\"smime.p7m\""));
                if (akg) {
                    akn.Add(new ipm80dz("Content-Transfer-Encoding", "base64"));
                }
                akn.Add(new ipm80dz("Content-Disposition", "attachment; filename=\"smime.p7m\""));
            }
            // Headers are written out whenever IncludeHeaders is on, even when writeHeaders is
            // false. For this reason dp() turns the option off before its nested call.
            if (base.n) {
                try {
                    output.dy(ipm80dl.e(q() + "\r\n"));
                    akn.Clear();
                }
                catch (System.IO.IOException ioe) {
                    throw new ipm80o(ioe);
                }
            }
            if (akg) {
                output = new Base64EncodingWriter(output, encoderFlag);
            }
            ipm80d2[] chain = base.m ? ak.n() : null;
            // When akm is set, the saved inner headers plus CRLF are signed in front of the body.
            byte[] prefix = akm ? ipm80dl.e(akv + "\r\n") : ipm80h4.b;
            Pkcs7Signature.SignData(prefix, input, output, ak.o(), ak.t(), ak.q(), aku, base.l, base.k, chain);
        }
	    
        /// <summary>
        /// Signs and then encrypts. The signed-data MIME entity becomes the plaintext of an
        /// enveloped-data message for the ako recipients.
        /// </summary>
        public override void dp() {
            if (base.p) {
                base.dp();
                return;
            }
            // Default inner headers use 7bit. When caller headers exist, an 8bit transfer encoding
            // header is appended to them.
            if (akn.a() == 0) {
                akn.Add(new ipm80dz("Content-Type", "text/plain; charset=\"iso-8859-1\""));
                akn.Add(new ipm80dz("Content-Transfer-Encoding", "7bit"));
            }
            else {
                akn.Add(new ipm80dz("Content-Transfer-Encoding", "8bit"));
            }
            // akv keeps the inner headers before akn becomes the signed-data headers of the middle
            // layer.
            akv = q();
            akn.Clear();
            akn.Add(new ipm80dz("Mime-Version", "1.0"));
            akn.Add(new ipm80dz("Content-Type", "application/pkcs7-mime; smime-type=signed-data; name=\"smime.p7m\""));
            if (akg) {
                akn.Add(new ipm80dz("Content-Transfer-Encoding", "base64"));
            }
            akn.Add(new ipm80dz("Content-Disposition", "attachment; filename=\"smime.p7m\""));
            byte[][] certificates = new byte[ako.a()][];
            for (int i = 0; i < ako.a(); i++)
            {
                certificates[i] = ((ipm80d2)ako.b(i)).q();
            }
            p();
            byte[] prefix = ipm80h4.b;
            // The signed-data headers plus ipm80h4.k are always encrypted ahead of the signed
            // content, whatever the value of akm.
            prefix = new ipm80ee().d(ipm80dl.e(q())).d(ipm80h4.k).e();
            akn.Clear();
            akn.Add(new ipm80dz("Mime-Version", "1.0"));
            akn.Add(new ipm80dz("Content-Type", "application/pkcs7-mime; smime-type=enveloped-data; name=\"smime.p7m\""));
            if (akg) akn.Add(new ipm80dz("Content-Transfer-Encoding", "base64"));
            akn.Add(new ipm80dz("Content-Disposition", "attachment; filename=\"smime.p7m\""));
            // IncludeHeaders is switched off for the nested signing call, so that only the outer
            // enveloped headers are written in clear text. The saved value is put back at the end.
            bool includeHeaders = base.n;
            if (base.n)
            {
                base.n = false;
                try
                {
                    alc.dy(ipm80dl.e(q() + "\r\n"));
                    akn.Clear();
                }
                catch (System.IO.IOException ex)
                {
                    throw new ipm80o(ex);
                }
            }
            ipm80g target = alc;
            if (akg) {
                target = new Base64EncodingWriter(alc);
            }
            // The envelope writer replaces target, so the nested signing output is encrypted.
            target = a(target, prefix, certificates, ako.a(), akt, akf, true);
            akj = aki = false;
            // When akg is set, the inner call adds its own Base64 writer. The signed data is then
            // Base64-encoded inside the envelope as well as outside it.
            a(alb, target, false, false);
            try {
                target.d0();
            }
            catch (System.IO.IOException ex)
            {
                throw new ipm80o(ex);
	        }
            base.n = includeHeaders;
	    }
        /// <summary>
        /// Decrypts alb into alc. The ParseInternalHeaders setting decides whether headers at the
        /// start of the plaintext are pulled into akn.
        /// </summary>
        public override void dq() {
            if (base.p) {
                base.dq();
                return;
            }
            else
                DecryptToOutput(o);
        }
        /// <summary>
        /// Shared decryption path. It optionally skips clear-text headers, decrypts through a(),
        /// and copies the plaintext to alc.
        /// </summary>
        private void DecryptToOutput(bool parseHeaders) {
            k();
            try {
                // Skips input bytes until a line feed is followed by another line feed, or by CR
                // LF. For example, "X: y\r\n\r\nbody" stops just before "body". The loop also
                // stops at end of input.
                if (base.n) {
                    int ch = 0;
                    while (ch > -1) {
                        if (ch == 10) {
                            ch = alb.cw();
                            if (ch == 13) {
                                ch = alb.cw();
                                if (ch == 10)
                                    break;
                            }
                            else if (ch == 10) {
                                break;
                            }
                        }
                        ch = alb.cw();
                    }
                }
                // Returns a reader over the decrypted content; this throws if no recipient entry
                // matches the identity.
                ipm80g decrypted = a();
                byte[] buffer = new byte[65536];

                int count = 0;
                while ((count = decrypted.a0(buffer)) > 0) {
                    // Only the first chunk read is searched for the header terminator ipm80h4.l.
                    // Headers that run past that chunk are not recognised.
                    if (parseHeaders) {
                        ipm80ee chunk = new ipm80ee();
                        chunk.b(buffer, 0, count);
                        int headerEnd = chunk.b(ipm80h4.l);
                        // A terminator at position 0 or not found means the chunk is written
                        // unchanged. Otherwise the headers before it are parsed, and output
                        // resumes after the 4 bytes that the headerEnd + 4 offset skips.
                        if (headerEnd > 0) {
                            akn = ParseHeaders(ipm80dl.a(chunk.b(0, headerEnd)));
                            alc.dy(chunk.d(headerEnd + 4));
                        }
                        else
                            alc.dz(buffer, 0, count);
                        parseHeaders = false;
                    }
                    else
                        alc.dz(buffer, 0, count);
                }
            }
            catch (System.IO.IOException ex) {
                throw new ipm80o(ex);
            }
        }
        /// <summary>
        /// Verifies the signature of the message in alb and writes the signed content to alc.
        /// </summary>
        public override void dr() {
            if (base.p) {
                base.dr();
                return;
            }

            try {
                a(alb, false);
            }
            catch (Exception ex) {
                if (ex is ipm80o) {
                    int code = ((ipm80o)ex).a();
                    // Error code 201 is kept as it is. Every other failure is reported as 196
                    // inside an ipm80he.
                    if (code != 201) code = 196;
                    throw new ipm80he(ex, code, "Unable to verify signature: " + ipm80o.c(ex));
                }
                else {
                    throw new ipm80he(ex, 196, "Unable to verify signature: " + ipm80o.c(ex));
                }
            }
        }
        /// <summary>
        /// Verifies a signed message from input. It picks the media type and boundary from the
        /// Content-Type header in akn, then lets Pkcs7Signature.VerifySignature check the signature
        /// and return the header text of the content.
        /// </summary>
        public void a(ipm80g input, bool option) {
            // When no headers were supplied and IncludeHeaders is on, the header block is first
            // read from alb, without hashing.
            if (akn.a() == 0 && base.n) {
                b(false);
            }
            string boundary = "";
            string mediaType = "";
            // Only the first Content-Type header is used; the name comparison goes through
            // ipm80dl.c.
            for (int i = 0; i < akn.a(); i++) {
                if (ipm80dl.c(((ipm80dz)akn.d(i)).b(), "content-type"))
                {
                    mediaType = GetMediaType(((ipm80dz)akn.d(i)).a());
                    boundary = GetBoundary(((ipm80dz)akn.d(i)).a());
                    break;
                }
            }
            // A known signer certificate (al) is passed in through result.c, and the verifier may
            // replace it.
            byte[] signerCert = (al == null) ? ipm80h4.b : al.q();
            ipm80hx result = new ipm80hx();
            result.c = signerCert;
            // A type without "multipart" is treated as opaque signed data, which is Base64-decoded
            // first when akg is set.
            if ((mediaType.IndexOf("multipart")) == -1) {
                ipm80g source = input;
                if (akg) {
                    source = new Base64DecodingReader(source);
                }
                string content = Pkcs7Signature.VerifySignature(source, alc, result, boundary, ((ipm80h4)this).s, akp, option, this);
                // When the recovered headers show compressed data, the text is also kept in akq.
                if (content.IndexOf("application/pkcs7-mime") != -1 && content.IndexOf("compressed-data") != -1) {
                    akq = content;
                }
                akn = ParseHeaders(content);
            }
            else {
                // A detached signature is verified from the raw input. The digest algorithm
                // reported in result.b decides whether the digest is stored in ad (first branch)
                // or ala (second branch), and the other one is cleared.
                akn = ParseHeaders(Pkcs7Signature.VerifySignature(input, alc, result, boundary, ((ipm80h4)this).s, akp, option, this));
                if (result.b != null) {
                    if (result.b.Equals(ipm80ff.ad)) {
                        aki = true;
                        akj = false;
                        ad = result.a;
                        ala = null;
                    }
                    if (result.b.Equals(ipm80ff.aj)) {
                        aki = false;
                        akj = true;
                        ala = result.a;
                        ad = null;
                    }
                }
            }
            // al is always replaced with the certificate left in result.c, which may be the one
            // that was passed in.
            al = new ipm80d2(result.c);
        }

        /// <summary>
        /// Decrypts, then verifies the signed message carried inside. The headers at the start of
        /// the plaintext are parsed into akn before verification.
        /// </summary>
        public override void ds() {
            if (base.p) {
                base.ds();
                return;
            }
            k();
            try {
                // Skips clear-text headers up to the first CR LF CR LF, or to end of input.
                if (base.n) {
                    int ch = 0;
                    while (ch > -1) {
                        if (ch == 13) {
                            ch = alb.cw();
                            if (ch == 10) {
                                ch = alb.cw();
                                if (ch == 13) {
                                    ch = alb.cw();
                                    if (ch == 10)
                                        break;
                                }
                            }
                        }
                        ch = alb.cw();
                    }
                }
                ipm80g decrypted = a();
                ipm80ee headerBuffer = new ipm80ee();
                byte[] chunk = new byte[2];

                int count = 0;
                // Reads the plaintext one byte at a time and collects the header block. The scan
                // stops after ipm80h4.i[0] and ipm80h4.j[0] are followed by the two bytes of
                // ipm80h4.k, or at end of input. This leaves decrypted positioned at the signed
                // body.
                while ((count = decrypted.cx(chunk, 0, 1)) > 0) {
                    if (chunk[0] == ipm80h4.i[0]) {
                        headerBuffer.e(chunk[0]);
                        count += decrypted.cx(chunk, 0, 1);
                        if (count <= 0)
                            break;
                        if (chunk[0] == ipm80h4.j[0]) {
                            headerBuffer.e(chunk[0]);
                            count = decrypted.cx(chunk, 0, 2);
                            if (count != 2)
                                break;
                            if (ipm80dl.a(chunk, ipm80h4.k))
                                break;
                        }
                    }
                    // Bytes that do not finish the terminator are added to the header buffer.
                    headerBuffer.b(chunk, 0, count);
                }
                akn = ParseHeaders(headerBuffer.b());
                try {
                    // Verification reads the rest of the decrypted stream, using the headers just
                    // parsed.
                    a(decrypted, false);
                }
                catch (Exception ex) {
                    if (ex is ipm80o) {
                        int code = ((ipm80o)ex).a();
                        if (code != 201) code = 196;
                        throw new ipm80he(ex, code, "Unable to verify signature: " + ipm80o.c(ex));
                    }
                    else {
                        throw new ipm80he(ex, 196, "Unable to verify signature: " + ipm80o.c(ex));
                    }

                }
            }
            catch (IOException ex) {
                throw new ipm80o(ex);
            }
        }

        /// <summary>
        /// Supplies an in-memory input built from akz and an in-memory output when the caller set
        /// none. akk and akl record which streams are owned here and must be released by du().
        /// </summary>
        protected internal override void dt() {
            if (base.p) {
                base.dt();
                return;
            }
            akk = akl = false;
            if (alb == null) {
                alb = new ipm80l(akz);
                akk = true;
            }
            if (alc == null) {
                alc = new ipm80b();
                akl = true;
            }
        }
        /// <summary>
        /// Closes and drops the streams that dt() created, and stores the in-memory output in akz.
        /// Close failures are reported as error 0.
        /// </summary>
        protected internal override void du() {
            if (base.p) {
                base.du();
                return;
            }
            try {
                if (akk) {
                    alb.d0();
                    alb = null;
                }
                if (akl) {
                    // For operation 8, recipient listing, akz is left as it was, because that
                    // operation produces no output.
                    if (ake != 8)
                        akz = ((ipm80b)(object)alc).b();
                    alc.d0();
                    alc = null;
                }
            }
            catch (System.IO.IOException) {
                throw new ipm80o(0, "Error writing data.");
            }
        }
        /// <summary>
        /// Requires a signing or decrypting identity ak whose i() check passes; otherwise error 222
        /// is raised.
        /// </summary>
        protected internal void k() {
            if (ak == null || !ak.i())
                throw new ipm80o(222, "No digital id was specified.");
        }
        /// <summary>
        /// Counts the certificates in ako whose c() value is non-empty. Zero such certificates is
        /// rejected with error 199.
        /// </summary>
        protected internal void p() {
            int usable = 0;
            for (int i = 0; i < ako.a(); i++)
                if (((ipm80d2)ako.b(i)).c().Length > 0)
                    usable++;
            if (usable == 0) {
                throw new ipm80o(199, "An encryption certificate was not specified.");
            }
        }
        /// <summary>
        /// Builds the multipart boundary from the bytes of this object's hash code passed through
        /// an ipm80ap digest. Errors from e(1) and c(2) are ignored, and the result always starts
        /// with "boundary".
        /// </summary>
        protected internal string b() {
            byte[] seed = ipm80dl.d(GetHashCode());
            ipm80ap digest = new ipm80ap(null, new object());
            digest.b(seed);
            try {
                digest.e(1);
                digest.c(2);
            }
            catch (ipm80o) { }
            return "boundary" + ipm80dl.a(digest.s());
        }

        /// <summary>
        /// Creates a new digest context in aj and starts only the digests selected by aki and akj.
        /// Any failure is reported as error 220.
        /// </summary>
        protected internal void j() {
            aj = new ipm80ce();
            try {
                if (aki)
                    aj.a();
                if (akj)
                    aj.c();
            }
            catch (Exception ex) {
                throw new ipm80o(220, "Unknown crypto error: " + ipm80o.c(ex));
            }
        }
        /// <summary>
        /// Feeds data into whichever digests j() started; it must be called after j().
        /// </summary>
        protected internal void b(byte[] data) {
            if (aki)
                aj.d(data);
            if (akj)
                aj.c(data);
        }
        /// <summary>
        /// Splits text on CRLF into name/value headers. The name is the text before the first
        /// colon, and the value is trimmed.
        /// </summary>
        private nsoftware.core.j2cs.ipm80i ParseHeaders(string text) {
            nsoftware.core.j2cs.ipm80i headers = new nsoftware.core.j2cs.ipm80i();
            string[] lines = ipm80dl.d(ipm80dl.h(text), "\r\n");
            for (int i = 0; i < lines.Length; i++) {
                int colon = lines[i].IndexOf(":");
                // Lines with no colon, including empty lines, and lines starting with a space or
                // tab are added to the previous value after a CRLF. For example, "Content-Type:
                // a;\r\n\tb=c" becomes one header with the value "a;\r\n\tb=c". Such lines are
                // dropped when no header has been read yet.
                if (colon == -1 || lines[i][0] == ' ' || lines[i][0] == '\t') {
                    if (headers.a() == 0)
                        continue;
                    ipm80dz last = (ipm80dz)headers.c();
                    last.c(last.a() + "\r\n" + lines[i]);
                }
                else {
                    string name = lines[i].Substring(0, colon);
                    string value = lines[i].Substring(colon + 1);
                    headers.Add(new ipm80dz(name, value.Trim()));
                }
            }
            return headers;
        }

        /// <summary>
        /// Returns the part of a Content-Type value before the first ';', converted through s. For
        /// example, "multipart/signed; boundary=x" gives "multipart/signed". Without a ';' the
        /// value is returned unchanged.
        /// </summary>
        private string GetMediaType(string contentType) {
            ipm80ho bytes = new ipm80ho(ipm80dl.f(contentType));
            int semicolon = bytes.a((byte)';');
            if (semicolon == -1) {
                return contentType;
            }
            else
                return ((ipm80h4)this).s.a(bytes.a(0, semicolon));
        }
        private string GetBoundary(string contentType) {
            return GetParameter(contentType, "boundary");
        }
        private static bool IsBlank(char c) {
            return c == ' ' || c == '\t';
        }
        /// <summary>
        /// Extracts a MIME parameter value. For example, 'multipart/signed; boundary="b1";
        /// micalg=sha1' with name "boundary" gives b1.
        /// </summary>
        private static string GetParameter(string text, string name) {
            // The fallback search lower-cases only the text, so it finds the name only when the
            // name is already lower case.
            int start = text.IndexOf(name);
            if (start == -1)
                start = text.ToLower().IndexOf(name);
            if (start == -1) return null;
            start += name.Length;
            // An '=' is accepted right after the name, or after spaces or tabs. Without one, null
            // is returned.
            bool hasEquals = text[start] == '=';
            if (hasEquals)
                start++;
            while ((start < text.Length && IsBlank(text[start]))) {
                start++;
                if (!hasEquals && text[start] == '=') {
                    hasEquals = true;
                    start++;
                }
            }
            if (!hasEquals) return null;
            try {
                // A quoted value ends at the first '"' that is not preceded by a backslash. An
                // unclosed quote raises error 289.
                if (text[start] == '"') {
                    int end = start + 1;
                    while ((end = text.IndexOf('"', end)) != -1) {
                        if (text[end - 1] != '\\')
                            return ipm80dl.a(text, start + 1, end);
                        end++;
                    }
                    throw new ipm80o(289, "Could not find MIME separator.");
                }
                else
                {
                    // An unquoted value ends at ';', a space, a tab, or the end of the text. A
                    // backslash makes the next character count as part of the value.
                    int end = start;
                    while ((end < text.Length))
                    {
                        char c = text[end];
                        if ((c == ';' || c == ' ' || c == '\t'))
                            return ipm80dl.a(text, start, end);
                        if (c == '\\')
                            end++;
                        end++;
                    }
                    return ipm80dl.a(text, start);
                }
            }
            catch (Exception) {
                throw new ipm80o(289, "Could not find MIME separator.");
            }
        }
        /// <summary>
        /// Reads the header block from alb up to and including the first CR LF CR LF, optionally
        /// feeds those bytes to the active digests, and parses them into akn. If no blank line is
        /// found, error 192 is raised.
        /// </summary>
        protected internal void b(bool hashHeaders) {
            try {
                ipm80ee buffer = new ipm80ee();
                int ch = alb.cw();
                bool found = false;
                while (ch > -1) {
                    if (ch == 13) {
                        buffer.e(ch);
                        ch = alb.cw();
                        if (ch == 10) {
                            buffer.e(ch);
                            ch = alb.cw();
                            if (ch == 13) {
                                buffer.e(ch);
                                ch = alb.cw();
                                if (ch == 10) {
                                    buffer.e(ch);
                                    found = true;
                                    break;
                                }
                            }
                        }
                    }
                    // A CR that is not part of the full terminator is kept. The byte that broke
                    // the sequence is then added here.
                    buffer.e((byte)ch);
                    ch = alb.cw();
                }
                if (!found) {
                    throw new ipm80o(192, "No headers found.");
                }
                if (hashHeaders) {
                    byte[] headerBytes = buffer.e();
                    b(headerBytes);
                }
                akn = ParseHeaders(buffer.b());
            }
            catch (IOException ex) {
                throw new ipm80o(ex);
            }
        }
        /// <summary>
        /// Opens the enveloped data in alb for the identity ak and returns a reader that yields the
        /// decrypted content. Every failure, including a recipient mismatch, is reported as an
        /// ipm80et with code 192.
        /// </summary>
        protected internal ipm80g a() {
            string issuer = ak.e();
            string serial = ak.ac();
            ipm80eh serialNumber = null;
            // The recipient to match is chosen in this order: the RecipientCert value, then the
            // RecipientCertFile path, then ak's own serial. The issuer is always taken from
            // whichever certificate is used.
            if (akx != null && akx.Length > 0) {
                ipm80d2 recipient = new ipm80d2(7, akx, "", "*");
                issuer = recipient.e();
                serialNumber = new ipm80eh(recipient.ac(), 16);
            }
            else if (aky != null && aky.Length > 0) {
                ipm80d2 recipient = new ipm80d2(6, aky, "", "*");
                issuer = recipient.e();
                serialNumber = new ipm80eh(recipient.ac(), 16);
            }
            else if (serial != null && serial.Length > 0) {
                serialNumber = new ipm80eh(serial, 16);
            }
            else {
                throw new ipm80o(201, "No recipient info could be matched with this certificate.  Please select another certificate or set the RecipientCert configuration.");
            }
            // As in e(), the input is read through a Base64 decoder before parsing.
            alb = new Base64DecodingReader(alb);
            try {
                ipm80i5 contentInfo = new ipm80i5();
                ipm80cd reader = null;
                try {
                    reader = new ipm80cd(alb, alc);
                    contentInfo.eq(reader);
                }
                catch (Exception) {
                    throw new ipm80o(193, "Data is not valid PKCS7 encrypted data.");
                }
                if (!(contentInfo.b.aez is ipm80hb))
                    throw new ipm80o(193, "Data is not encrypted data!");
                ipm80hb envelope = (ipm80hb)contentInfo.b.aez;
                if (!envelope.c.a.a.Equals(ipm80ff.g))
                    throw new ipm80o(193, "Unrecognized encrypted content type.");
                akt = envelope.c.b.a.a;
                // Only the seven algorithm identifiers listed are accepted, and the rest of the
                // method branches on the same set.
                if (!akt.Equals(ipm80ff.ag) && !akt.Equals(ipm80ff.ae) && !akt.Equals(ipm80ff.af) && !akt.Equals(ipm80ff.ai) && !akt.Equals(ipm80ff.am) && !akt.Equals(ipm80ff.an) && !akt.Equals(ipm80ff.ao)) {
                    throw new ipm80o(194, "Unrecognized encryption algorithm.");
                }
                ipm80d9 parameters = envelope.c.b.b;
                byte[] iv = null;
                int effectiveBits = 0;
                // For these algorithms the parameter octets are the IV. For ipm80ff.ae the
                // parameters are decoded into an IV and an effective key size. ipm80ff.af carries
                // no IV.
                if (akt.Equals(ipm80ff.ag) || akt.Equals(ipm80ff.ai) || akt.StartsWith(ipm80ff.al)) {
                    iv = parameters.jd;
                }
                else if (akt.Equals(ipm80ff.ae)) {
                    byte[] encodedParameters = parameters.d();
                    ipm80fx rc2Parameters = new ipm80fx();
                    rc2Parameters.a(encodedParameters);
                    iv = rc2Parameters.b.a;
                    effectiveBits = rc2Parameters.a();
                }
                // Algorithms with the ipm80ff.al prefix need a 16-byte IV, and ipm80ff.ag and
                // ipm80ff.ai need 8 bytes.
                if (akt.StartsWith(ipm80ff.al) && iv.Length != 16) {
                    throw new ipm80o(192, "Length of initialization vector must be 16.");
                }
                if ((akt.Equals(ipm80ff.ag) || akt.Equals(ipm80ff.ai)) && iv.Length != 8) {
                    throw new ipm80o(192, "Length of initialization vector must be 8.");
                }
                if (envelope.b.a() == 0) {
                    throw new ipm80o(192, "No RecipientInfos specified!");
                }
                ipm80ib match = null;
                int serialMatch = -1;
                string recipientList = ipm80h4.km;
                // Each recipient entry is tested on its serial number and issuer, and the first
                // entry that matches both is used.
                for (int r = 0; r < envelope.b.a(); r++) {
                    byte[] serialBytes = envelope.b.a(r).b.b.a;
                    byte[] serialValue = new ipm80eh(1, serialBytes).k();
                    string serialText = new ipm80eh(1, serialBytes).l(16).ToUpper();
                    serialText = serialText.Length % 2 == 1 ? "0" + serialText : serialText;
                    string recipientIssuer = ipm80h4.km;
                    bool serialMatches = false;
                    // The index is overwritten on each serial match, so serialMatch ends as the
                    // last entry with a matching serial.
                    if (Pkcs7Signature.BytesEqual(serialValue, serialNumber.k())) {
                        serialMatches = true;
                        serialMatch = r;
                    }
                    bool issuerMatches = false;
                    nsoftware.core.j2cs.ipm80i names = envelope.b.a(r).b.a.a.aew;
                    for (int n = 0; n < names.a(); n++) {
                        ipm80dq name = (ipm80dq)names.d(n);
                        nsoftware.core.j2cs.ipm80i attributes = name.aev;
                        // An issuer name part counts as a match only when it has at least one
                        // attribute and every attribute value appears as a substring of the issuer
                        // text. One matching part is enough.
                        bool nameMatches = attributes.a() > 0;
                        for (int t = 0; t < attributes.a(); t++) {
                            ipm80a5 attribute = (ipm80a5)attributes.d(t);
                            string attributeType = attribute.a.a;
                            string attributeValue = ipm80dl.b((byte[])attribute.b.jd);
                            if (issuer.IndexOf(attributeValue) == -1) {
                                nameMatches = false;
                            }
                            if (ipm80gg.a((IDictionary)am, attributeType) != null) {
                                attributeType = (string)ipm80gg.a((IDictionary)am, attributeType);
                            }
                            recipientIssuer = attributeType + "=" + attributeValue + (recipientIssuer.Length > 0 ? ", " + recipientIssuer : recipientIssuer);
                        }
                        issuerMatches |= nameMatches;
                    }
                    if (serialMatches && issuerMatches) {
                        match = envelope.b.a(r);
                        break;
                    }
                    // The list reported on failure collects only the entries checked before the
                    // loop stops.
                    recipientList += "\r\nRecipient SerialNumber: " + serialText + ";  ";
                    recipientList += "Recipient Issuer: " + recipientIssuer + "";
                }
                // When no entry matches on both fields, the last serial-only match is used.
                if ((match == null) && (serialMatch != -1)) {
                    match = envelope.b.a(serialMatch);
                }
                if (match == null) {
                    string details = "This certificate cannot be used to decrypt this message. The message can be decrypted with one of the following certificates:" + recipientList;
                    // The full recipient list is sent to the listener as an error event, and the
                    // exception carries a shorter message.
                    dv(201, details);
                    throw new ipm80o(201, "This certificate cannot be used to decrypt this message. Check the error event for more detailed information.");
                }
                // Only key transport with ipm80ff.c is supported.
                if (!match.c.a.a.Equals(ipm80ff.c))
                    throw new ipm80o(194, "Unrecognized secret key encryption algorithm. Please use RSA.");
                byte[] encryptedKey = match.d.a;
                // The session key is recovered with the private key material of ak.
                byte[] key = RsaPkcs1.Decrypt(encryptedKey, ak.t(), ak.o());
                // The content reader goes on from the current position of alb. The decrypting
                // reader chosen below wraps it according to akt.
                nsoftware.core.j2cs.ipm80g plain = new BerContentReader(alb, reader.d());
                if (akt.Equals(ipm80ff.ag)) {
                    plain = new TripleDesDecryptingReader(plain, key, iv);
                }
                else if (akt.Equals(ipm80ff.ae)) {
                    plain = new Rc2DecryptingReader(plain, key, iv, effectiveBits);
                }
                else if (akt.Equals(ipm80ff.ai)) {
                    plain = new DesDecryptingReader(plain, key, iv);
                }
                else if (akt.Equals(ipm80ff.af)) {
                    plain = new Rc4DecryptingReader(plain, key);
                }
                else if (akt.StartsWith(ipm80ff.al)) {
                    plain = new AesDecryptingReader(plain, key, iv);
                }
                return plain;
            }
            catch (Exception ex) {
                string message = "Unable to decrypt message: " + ipm80o.c(ex);
                throw new ipm80et(192, message);
            }
        }
        /// <summary>
        /// Writes the enveloped-data header for the given recipient certificates to output and
        /// returns a cipher writer. Plaintext written to it, starting with prefix, becomes the
        /// encrypted content, and the caller must close it to finish the stream.
        /// </summary>
        protected internal ipm80g a(ipm80g output, byte[] prefix, byte[][] certificates, int count, string algorithm, int keyBits, bool flag) {
            ipm80ge[] parsed = new ipm80ge[count];
            ipm80fe[] publicKeys = new ipm80fe[count];
            for (int i = 0; i < count; i++) {
                // Every certificate up to count must be non-empty, and the error reports a 1-based
                // index.
                if (certificates[i] == null || certificates[i].Length < 1)
                    throw new ipm80o(202, "Certificate " + (i+1) + " was null.");

                parsed[i] = new ipm80ge();
                parsed[i].a(certificates[i]);
                publicKeys[i] = (ipm80fe)(parsed[i].a.g.c);
            }
            // The IV length comes from akt, not from algorithm: 16 bytes for the ipm80ff.al
            // family, otherwise 8.
            byte[] iv = new byte[(akt.StartsWith(ipm80ff.al)) ? 16 : 8];
            byte[][] encryptedKeys = new byte[count][];
            // These algorithms force their own key size. Any other algorithm uses keyBits as
            // passed in.
            if (algorithm.Equals(ipm80ff.ag)) {
                keyBits = 192;
            }
            else if (algorithm.Equals(ipm80ff.ai)) {
                keyBits = 64;
            }
            else if (algorithm.Equals(ipm80ff.af)) {
                keyBits = 128;
            }
            // The key size must be whole bytes. For example, 128 bits gives a 16-byte key, while
            // 100 bits is rejected with error 194.
            if ((keyBits % 8) != 0) {
                throw new ipm80o(194, "Illegal encryption key size.");
            }
            byte[] key = new byte[keyBits / 8];
            ipm80e generator = new ipm80e();
            // The generator fills the IV and the session key in place.
            generator.a(iv);
            generator.a(key);
            // The same session key is encrypted once for each recipient public key.
            for (int i = 0; i < count; i++) {
                encryptedKeys[i] = RsaPkcs1.Encrypt(key, publicKeys[i].a.a, publicKeys[i].b.a, false);
            }
            ipm80i5 contentInfo = new ipm80i5();
            contentInfo.a.a = ipm80ff.h;
            ipm80hb envelope = new ipm80hb();
            envelope.a.a = 0;
            // Each recipient entry copies two values from its parsed certificate, sets version 0
            // and names algorithm ipm80ff.c.
            for (int i = 0; i < count; i++) {
                ipm80ib recipientInfo = new ipm80ib();
                recipientInfo.d.a = encryptedKeys[i];
                recipientInfo.a.a = 0;
                recipientInfo.b.a = parsed[i].a.d;
                recipientInfo.b.b = parsed[i].a.b;
                recipientInfo.c.a.a = ipm80ff.c;
                recipientInfo.c.a.a = ipm80ff.c;
                recipientInfo.c.b = new ipm80c6();
                recipientInfo.a.a = 0;
                envelope.b.a(recipientInfo);
            }
            envelope.c.a.a = ipm80ff.g;
            envelope.c.b.a.a = algorithm;
            ipm80d9 parameters = null;
            // For ipm80ff.ae the parameters carry the IV and key size. Every other algorithm gets
            // an ipm80gq built from the IV.
            if (algorithm.Equals(ipm80ff.ae)) {
                parameters = new ipm80fx();
                ((ipm80fx)parameters).b.a = iv;
                ((ipm80fx)parameters).a(keyBits);
            }
            else {
                parameters = new ipm80gq(iv);
            }
            // For ipm80ff.af the IV parameters are not attached; instead b(false) is called on the
            // existing parameter object.
            if (algorithm.Equals(ipm80ff.af)) {
                envelope.c.b.b.b(false);
            }
            else {
                envelope.c.b.b = parameters;
            }
            contentInfo.b.aez = envelope;
            try {
                // The encoded structure up to the encrypted content is written before any
                // plaintext is accepted.
                output.dy(contentInfo.d());
            }
            catch (IOException) {
                throw new ipm80o(0, "Unable to write to stream");
            }
            ipm80g cipherStream = null;
            try {
                // The ipm80iy wrapper comes between the cipher writer and output, so encrypted
                // bytes go through it.
                output = new ipm80iy(160, output, contentInfo.jf, flag);
                if (akt.Equals(ipm80ff.ag)) {
                    cipherStream = new TripleDesEncryptingWriter(output, key, iv, prefix);
                }
                else if (akt.Equals(ipm80ff.ae)) {
                    cipherStream = new Rc2EncryptingWriter(output, key, iv, keyBits, prefix);
                }
                else if (akt.Equals(ipm80ff.ai)) {
                    cipherStream = new DesEncryptingWriter(output, key, iv, prefix);
                }
                else if (akt.Equals(ipm80ff.af)) {
                    cipherStream = new Rc4EncryptingWriter(output, key, prefix);
                }
                else if (akt.StartsWith(ipm80ff.al)) {
                    cipherStream = new AesEncryptingWriter(output, key, iv, prefix);
                }
                else {
                    throw new ipm80o(194, "Unsupported encryption algorithm \"" + algorithm + "\".");
                }
            }
            catch (IOException) {
                throw new ipm80o(220, "Unable to encrypt data");
            }
            // Always returns a cipher writer, because unsupported algorithms throw error 194
            // above.
            return cipherStream;
        }
        /// <summary>
        /// Error events are passed to the listener when there is one, and are otherwise discarded.
        /// </summary>
        public override void dv(int code, string description) {
            if(listener != null)
                listener.dv(code, description);
        }

        /// <summary>
        /// Recipient events from e() are passed to the listener when there is one, and are
        /// otherwise discarded.
        /// </summary>
        public void dw(string issuer, string serialNumber) {
            if (listener != null) listener.dw(issuer, serialNumber);
        }
}
}
