/*
 * Runs an SMTP client session on top of the base connection class. Each action (connect,
 * disconnect, send, expand, verify, reset or raw command) starts through l(int), which lets only
 * one action run at a time under a lock on w. It connects when the action needs it and disconnects
 * afterwards if there was no session before. Sending builds the header block in d(bool), then
 * SendMessage issues the MAIL/SAML/SOML/SEND, RCPT TO and DATA commands and streams the body. When
 * queueStream is set, the same commands go into a queue file: k(string) writes one, and ab(string)
 * later replays every queued file over one connection.
 */
namespace nsoftware.core
{
    using nsoftware.core.j2cs;
    using System.IO;
    using System;
    internal class ipm80hi: ipm80a7
    {
        /// <summary>
        /// Code of the action l(int) is running, or 0 when idle. n() reports idleness from it, and
        /// a(string, ipm80d) checks for 5 (expand) to pass reply text to the listener.
        /// </summary>
        private int currentAction = 0;
        /// <summary>
        /// Passed to s.a as the fold width for header lines and EXPN/VRFY commands; the setter
        /// k(int) turns any negative value into 0.
        /// </summary>
        private int maxHeaderLength = 72;
        /// <summary>
        /// When true, Connect tries EHLO first and falls back to HELO only if EHLO throws; when
        /// false, only HELO is sent.
        /// </summary>
        private bool useEhlo = true;
        /// <summary>
        /// A failed RCPT TO for a type-2 recipient is recorded through g and skipped unless this is
        /// true; failures for other types always abort the send.
        /// </summary>
        private bool stopOnBccErrors = false;
        private string from = "";
        private string replyTo = "";
        private string subject = "";
        private string otherHeaders = "";
        private string messageText = "";
        private string helloHost = "";
        private string rawCommand = "";
        private string user = "";
        private string password = "";
        /// <summary>
        /// When non-empty, replaces from as the source of the MAIL FROM address.
        /// </summary>
        private string returnPath = "";
        /// <summary>
        /// Non-null only between OpenQueueFile and CloseQueueFile inside k(string). While set,
        /// commands are written to it instead of the server, l skips Connect for sends and
        /// SendMessage skips RSET.
        /// </summary>
        private ipm80d queueStream = (ipm80d)null;
        /// <summary>
        /// After a queued file is replayed successfully, true renames it to .sent and false deletes
        /// it.
        /// </summary>
        private bool keepQueue = false;
        /// <summary>
        /// Cached encoded body; null makes ao() encode messageText again on its next call.
        /// </summary>
        private byte[] messageBytes = ipm80h4.b;
        private string returnReceiptTo = ipm80h4.km;
        private string dispositionNotificationTo = ipm80h4.km;
        private int priority = 0;
        private int importance = 0;
        private int sensitivity = 0;
        ////The event listener.
        private ipm80dr listener = null;
        /// <summary>
        /// "*" means d(true) generates a value into generatedDate, which later d(false) calls
        /// reuse; any other value is written as the Date header as given.
        /// </summary>
        private string date = "*";
        private string generatedDate = ipm80h4.km;
        /// <summary>
        /// Same "*" rule as date: d(true) generates into generatedMessageId, and any other value is
        /// used as the Message-Id header directly.
        /// </summary>
        private string messageId = "*";
        private string generatedMessageId = ipm80h4.km;
        /// <summary>
        /// SendMessage refuses to send without at least one type-0 recipient unless this is true.
        /// </summary>
        private bool allowEmptyTo = false;
        /// <summary>
        /// Holds ipm80er entries whose type is 0, 1 or 2, set through t, aa and m; ah and ak read
        /// types 0 and 1 back as the To and Cc lists.
        /// </summary>
        private ipm80i recipients = new ipm80i();
        /// <summary>
        /// Rebuilt from headerText by ParseAddresses each time d(bool) runs.
        /// </summary>
        private ipm80i headerAddresses = new ipm80i();
        private string headerText = ipm80h4.km;

        /// <summary>
        /// Keeps A_0 as the listener when it is an ipm80dr. Calls s(4096) and u(25), ignoring any
        /// ipm80o they throw, then clears the message fields through cf() and stores 25 in n.
        /// </summary>
        public ipm80hi(object A_0, object A_1): base(A_0, A_1)
        {
            if (A_0 is ipm80dr) { listener = (ipm80dr)A_0; }
            e(ipm80h4.k);
            try { s(4096); u(25); } catch (ipm80o) { ; }
            cf();
            ((ipm80a7)this).n = 25;
        }

        /// <summary>
        /// Sets nn when the value is 6, then passes the value on to the base.
        /// </summary>
        public override void b8(int A_0)
        {
            if (A_0 == 6) { nn = true; }
            base.b8(A_0);
        }
        /// <summary>
        /// Handles the named settings: when A_0.b() is false the current value is returned as text,
        /// otherwise it is stored (h() for booleans, g() for ints, c() or f() for strings). Unknown
        /// names go to base.dk, and every store returns ipm80h4.km.
        /// </summary>
        protected internal override string dk(ipm80f4 A_0)
        {
            if (A_0.a("KeepQueue")) { if (!A_0.b()) { return ipm80h4.km + keepQueue; } else { keepQueue = A_0.h(); } }
            else { if (A_0.a("MaxHeaderLength")) { if (!A_0.b()) { return ipm80h4.km + a7(); } else { k(A_0.g()); } } else { if (A_0.a("AllowEmptyTo")) { if (!A_0.b()) { return ipm80h4.km + aa(); } else { f(A_0.h()); } } else { if (A_0.a("Hello")) { if (!A_0.b()) { return ipm80h4.km + a1(); } else { ad(A_0.c()); } } else { if (A_0.a("StopOnBccErrors")) { if (!A_0.b()) { return ipm80h4.km + stopOnBccErrors; } else { stopOnBccErrors = A_0.h(); } } else { if (A_0.a("OtherHeaders")) { if (!A_0.b()) { return ce(); } else { ac(A_0.f()); } } else { if (A_0.a("ReturnPath")) { if (!A_0.b()) { return aq(); } else { w(A_0.f()); } } else { return base.dk(A_0); } } } } } } }
            return ipm80h4.km;
        }
        /// <summary>
        /// Action 1 counts as already connected in l, so the session stays open after this call
        /// until p() or a later error.
        /// </summary>
        public void bf()
        {
            l(1);
        }

        public void p()
        {
            l(2);
        }
        /// <summary>
        /// Replaces all recipients with one type-0 entry for A_0, so the EXPN sent by Expand
        /// carries just this address.
        /// </summary>
        public void y(string A_0)
        {
            recipients.Clear();
            recipients.Add((object)new ipm80er("", A_0, "", 0));
            l(5);
        }
        /// <summary>
        /// Sends every file the ipm80gk filter accepts in the queue directory over a single
        /// connection.
        /// </summary>
        public void ab(string A_0)
        {
            ipm80f queueDir;
            string[] qFiles;
            int i;
            queueDir = new ipm80f(A_0);
            // Works from the path ipm80f returns, so later file names are built on it.
            A_0 = queueDir.f();
            ////make sure the queue exists
            if (!queueDir.g())
            {
                throw new ipm80o(202, "Could not find QueueDir \"" + A_0 + "\".");
            }
            ////get the list of queued files
            qFiles = queueDir.a((j2cs.ipm80e)new ipm80gk());
            // An empty queue returns without connecting.
            if (qFiles.Length == 0) { 
                return;
            }
            ////send each queued file
            try
            {
                // The first file that throws ends the loop, and files after it stay queued. The
                // finally block disconnects in every case.
                Connect();
                for (i = 0; i < qFiles.Length; i++)
                {
                    SendQueuedFile(A_0, qFiles[i]);
                }
            }
            finally
            {
                Disconnect();
            }
        }
        /// <summary>
        /// Renames the file to .sending, replays its commands up to DATA, streams the rest as
        /// message data, then renames it to .sent or .failed, or deletes it.
        /// </summary>
        private void SendQueuedFile(string A_0, string A_1)
        {
            string fName, origName;
            ipm80f queueFile;
            ipm80n rFile;
            string line;
            byte[] Data;
            int rBytes;
            bool success = false;
            // Calls v() before each file, as l does before each action.
            v();
            queueFile = (ipm80f)null;
            rFile = (ipm80n)null;
            // Appends the separator from ipm80f.a() when it is missing, so fName joins the
            // directory and the file name.
            if (!A_0.EndsWith(ipm80f.a())) { A_0 = (A_0 + ipm80f.a()); }
            fName = (A_0 + A_1);

            // Drops the extension, for example "q/msg.queued" becomes "q/msg". The .sending, .sent
            // and .failed names are built on this base.
            origName = (
              ipm80dl.a(
                fName, 
                0, 
                fName.LastIndexOf(".")
              )
            );
            try
            {
                queueFile = new ipm80f((fName).ToString());
                // If this rename fails, the 306 error reaches the finally block with success
                // false, which then tries to rename the original file to .failed.
                if (!queueFile.a(new ipm80f((origName).ToString() + ".sending")))
                {
                    throw new ipm80o(306, "Could not create file \"" + origName + ".sending\".");
                }
                // Points queueFile at the new name so the read and the final rename use the
                // .sending file.
                queueFile = new ipm80f(origName + ".sending");
                rFile = new ipm80n(queueFile.f(), "r");
                ////reset
                n("RSET");
                ////replay the queued commands up to DATA
                while ((line = rFile.a()).Length > 0)
                {
                    n(line);
                    if (line.Equals("DATA")) {
                        break;
                    }
                }
                ////send the file data
                Data = new byte[c6()];
                ci(0);
                // The rest of the file is sent raw, in chunks of c6() bytes, between the ci and ck
                // transfer events.
                while ((rBytes = rFile.b(Data, 0, Data.Length)) > 0)
                {
                    a(Data, 0, rBytes, 2);
                }
                ck(0);
                ////end the data
                n((string)null);
                success = true;
            }
            catch (IOException )
            {
                // A read error becomes 305, and because success stays false the file is renamed to
                // .failed.
                throw new ipm80o(305, "Could not read file.");
            }
            finally
            {
                // Errors on close are ignored so the rename below still runs.
                try { if (rFile != null) rFile.b(); }
                catch (IOException) { }

                // An exception thrown by a rename or delete here replaces any exception already in
                // flight.
                if (success)
                {
                    if (keepQueue)
                    {
                        if (!queueFile.a(new ipm80f(origName + ".sent"))) throw new ipm80o(306, "Could not create file \"" + origName + ".sent\".");
                    }
                    else
                    {
                        if (!queueFile.i()) throw new ipm80o(304, "Could not delete file \"" + origName + ".sending\".");
                    }
                }
                else
                {
                    if (!queueFile.a(new ipm80f(origName + ".failed"))) throw new ipm80o(306, "Could not create file \"" + origName + ".failed\".");
                }
            }
        }

        /// <summary>
        /// Writes the current message to a file instead of a server. With queueStream open, cd()
        /// runs a MAIL send that l does not connect for, so SendMessage writes the commands,
        /// header, body and terminator into the file.
        /// </summary>
        public string k(string A_0)
        {
            ipm80f queueFile;
            string file;
            string efile;
            int retries = 0;
            queueFile = ipm80f.a(A_0);
            file = queueFile.f();
            try
            {
                OpenQueueFile(file);
                cd();
            }
            finally
            {
                // The queue stream is closed even when building or writing the message throws.
                CloseQueueFile();
            }
            // Tries the base name plus ".queued", then base_0, base_1 and so on up to base_9999.
            // For example "m.tmp" goes to "m.queued", or to "m_0.queued" if that rename fails.
            efile = (ipm80dl.a(file, 0, file.LastIndexOf(".")));
            while (!queueFile.a(new ipm80f((efile).ToString() + ".queued")) && retries < 10000)
            {
                efile = (ipm80dl.a(file, 0, file.LastIndexOf(".")) + "_" + (retries++));
            }
            return queueFile.f();
        }

        /// <summary>
        /// Action 4 clears the message fields through cf().
        /// </summary>
        public void aw()
        {
            l(4);
        }
        /// <summary>
        /// Action 3 sends with MAIL; k(string) also uses it to write queue files.
        /// </summary>
        public virtual void cd()
        {
            l(3);
        }
        /// <summary>
        /// Action 7 sends with SAML.
        /// </summary>
        public void a0()
        {
            l(7);
        }
        /// <summary>
        /// Action 9 sends with SEND.
        /// </summary>
        public void av()
        {
            l(9);
        }
        /// <summary>
        /// Action 8 sends with SOML.
        /// </summary>
        public void al()
        {
            l(8);
        }
        /// <summary>
        /// Replaces the recipients with one entry for A_0 and runs VRFY; Verify then swaps the list
        /// for one entry holding the reply.
        /// </summary>
        public void v(string A_0)
        {
            recipients.Clear();
            recipients.Add((object)new ipm80er("", A_0, "", 0));
            l(6);
        }
        public void b(ipm80g A_0)
        {
            d(A_0);
            if (((ipm80a7)this).oh != null) { ((ipm80a7)this).f = ipm80h4.km; }
        }
        ////sends a single-line command and reads the response
        internal void n(string A_0)
        {
            // A null stream means the command goes to the server and the reply is read and
            // checked.
            a(A_0, (ipm80d)null);
        }
        ////writes a command to the given stream, or sends it and reads the response
        internal void a(string A_0, ipm80d A_1)
        {
            // A null command writes no log event; n(null) is how the greeting and the end-of-data
            // reply are read.
            if ((object)A_0 != null) {
                ch(0, A_0);
            }
            // Queue mode writes the command followed by ipm80h4.ko and returns without reading any
            // reply. Write errors become 304.
            if (A_1 != null)
            {
                try
                {
                    A_1.dy(ipm80dl.f((string)(A_0 + ipm80h4.ko)));
                }
                catch (IOException e)
                {
                    throw new ipm80o(304, e.Message);
                }
                return;
            }
            d(A_0, ipm80h4.ko);
            bool isError;
            // The first character of each reply line decides what happens. For example, "250-SIZE"
            // keeps reading, "250 OK" or a bare "250" returns, "354 ..." returns, 1xx keeps
            // reading, and 4xx, 5xx, any other character or an empty line throws 161 with the
            // line.
            for (isError = false; true;)
            {
                ch(1, ((ipm80a7)this).og);
                int byteLength;
                byteLength = ((ipm80a7)this).og.Length;
                if (byteLength > 0)
                {
                    switch (((ipm80a7)this).og[0])
                    {
                        case '1':
                            break;
                        case '2':
                            if (byteLength > 3)
                            {
                                if (currentAction == 5) { l(ipm80dl.a(((ipm80a7)this).og, 4)); }
                                if (((ipm80a7)this).og[3] != '-') { return; }
                            }
                            else
                            {
                                return;
                            }
                            break;
                        case '3':
                            return;
                        case '4':
                            isError = true;
                            break;
                        case '5':
                            isError = true;
                            break;
                        default:
                            isError = true;
                            break;
                    }
                }
                else
                {
                    isError = true;
                }
                if (isError) { throw new ipm80o(161, "SMTP protocol error. " + ((ipm80a7)this).og + "."); }
                az();
            }
        }
        private string ExtractAddress(string A_0)
        {
            int start, end;
            start = A_0.IndexOf('<') + 1;
            end = A_0.IndexOf('>');
            if (end == -1) { end = A_0.Length; }
            if (end - start > 256) { end = (start + 256); }
            return ipm80dl.a(A_0, start, end);
        }
        ////creates a list of addresses out of the given comma-delimited list.
        private ipm80i ParseAddresses(string A_0)
        {
            ipm80i addresses;
            addresses = new ipm80i();
            ipm80a.b(addresses, A_0);
            return addresses;
        }
        /// <summary>
        /// Rebuilds the headers with d(false), so no new Date or Message-Id is generated, then
        /// returns their addresses.
        /// </summary>
        public ipm80i ax()
        {
            d(false);
            return headerAddresses;
        }

        /// <summary>
        /// Same rebuild as ax, returning the header text.
        /// </summary>
        public string ab()
        {
            d(false);
            return headerText;
        }
        /// <summary>
        /// Builds headerText and headerAddresses. A_0 true generates fresh Date and Message-Id
        /// values where the fields are "*"; false reuses the last ones and leaves the header out if
        /// none was ever generated.
        /// </summary>
        public void d(bool A_0)
        {
            ipm80k headerBuilder;
            string toList;
            int ctPos;
            string useDate, useMessageId, ccList;
            // When otherHeaders starts with ipm80h4.ko, the rest of it is the whole header block
            // and no other header is added.
            if (ce().StartsWith(ipm80h4.ko)) { ////we've got a full msg specified here
                headerText = ce().Substring(2);
                headerAddresses = ParseAddresses(headerText);
                return;
            }
            headerBuilder = new ipm80k();
            ////to and from and subject
            toList = ah();
            if (toList.Length > 0) {
                headerBuilder.a(((ipm80h4)this).s.a("To: ", toList, maxHeaderLength) + ipm80h4.ko);
            }
            if (from.Length > 0) {
                headerBuilder.a(((ipm80h4)this).s.a("From: ", from, maxHeaderLength) + ipm80h4.ko);
            }
            if (((ipm80h4)this).s.e().Length > 0) {
                // A Content-Type header is added only if otherHeaders has none at its start or
                // right after ipm80h4.ko. ctPos -1 adds one; ctPos 0 adds none; a match in the
                // middle of a line still adds one.
                ctPos = ce().ToLower().IndexOf("content-type:");
                if (ctPos == -1 || (ctPos > 0 && ce().LastIndexOf(ipm80h4.ko, ctPos) + 2 != ctPos)) {
                    headerBuilder.a(((ipm80h4)this).s.a("Content-Type: text/plain; charset=" + ((ipm80h4)this).s.e(), maxHeaderLength) + ipm80h4.ko);
                }
            }
            if (subject.Length > 0) {
                headerBuilder.a(((ipm80h4)this).s.a("Subject: ", subject, maxHeaderLength) + ipm80h4.ko);
            }
            if (replyTo.Length > 0) {
                headerBuilder.a(((ipm80h4)this).s.a("Reply-To: ", replyTo, maxHeaderLength) + ipm80h4.ko);
            }
            ////add custom date and message id if they've been explicitly set
            ////by the user (not "*") or were set during the last call to export,
            ////if export was called.
            useDate = ipm80h4.km;
            if (date.Equals("*"))
            {
                if (A_0) { generatedDate = ipm80cg.a(); }
                if (generatedDate.Length > 0) {
                    useDate = generatedDate;
                }
            }
            else
            {
                useDate = date;
            }

            if (useDate.Length > 0) {
                headerBuilder.a(((ipm80h4)this).s.a("Date: " + useDate, maxHeaderLength) + ipm80h4.ko);
            }

            useMessageId = ipm80h4.km;
            if (messageId.Equals("*"))
            {
                // The new id comes from ipm80r.a applied to this object's value and from, wrapped
                // in angle brackets.
                if (A_0) { generatedMessageId = "<" + (ipm80r.a(ipm80r.a((ipm80h4)this), from) + ">"); }
                if (generatedMessageId.Length > 0) {
                    useMessageId = generatedMessageId;
                }
            }
            else
            {
                useMessageId = messageId;
            }

            if (useMessageId.Length > 0) {
                headerBuilder.a(((ipm80h4)this).s.a("Message-Id: " + useMessageId + "", maxHeaderLength) + ipm80h4.ko);
            }

            ccList = ak();
            if (ccList.Length > 0) {
                headerBuilder.a(((ipm80h4)this).s.a("Cc: ", ccList, maxHeaderLength) + ipm80h4.ko);
            }
            // These two headers are written without folding.
            if (returnReceiptTo.Length > 0) {
                headerBuilder.a("Return-Receipt-To: " + returnReceiptTo + ipm80h4.ko);
            }
            if (dispositionNotificationTo.Length > 0) {
                headerBuilder.a("Disposition-Notification-To: " + dispositionNotificationTo + ipm80h4.ko);
            }
            // Only codes 1 to 3 write a header; 0 and any other value write none. The same holds
            // for importance and sensitivity below.
            switch (priority) { ////priority
                case 1:
                    headerBuilder.a("Priority: Normal" + ipm80h4.ko);
                    break;
                case 2:
                    headerBuilder.a("Priority: Urgent" + ipm80h4.ko);
                    break;
                case 3:
                    headerBuilder.a("Priority: Non-Urgent" + ipm80h4.ko);
                    break;
            }
            switch (importance) { ////importance
                case 1:
                    headerBuilder.a("Importance: High" + ipm80h4.ko);
                    break;
                case 2:
                    headerBuilder.a("Importance: Normal" + ipm80h4.ko);
                    break;
                case 3:
                    headerBuilder.a("Importance: Low" + ipm80h4.ko);
                    break;
            }
            switch (sensitivity) { ////sensitivity
                case 1:
                    headerBuilder.a("Sensitivity: Personal" + ipm80h4.ko);
                    break;
                case 2:
                    headerBuilder.a("Sensitivity: Private" + ipm80h4.ko);
                    break;
                case 3:
                    headerBuilder.a("Sensitivity: Company-Confidential" + ipm80h4.ko);
                    break;
            }
            // otherHeaders is appended last, exactly as stored.
            if (ce().Length > 0)
            {
                headerBuilder.a((string)ce());
            }
            // ax and ab return these results.
            headerText = headerBuilder.a();
            headerAddresses = ParseAddresses(headerText);
        }

        /// <summary>
        /// A_0 is the verb that opens the transaction (MAIL, SAML, SOML or SEND). Every command
        /// goes to queueStream when it is set.
        /// </summary>
        private void SendMessage(string A_0)
        {
            int index;
            bool hasTo = false;
            ipm80er recipient;
            string parameters;
            byte[] body;
            long bytesSent, bytesTotal;
            ipm80ee data;
            if ((from).ToString().Length == 0)
            {
                throw new ipm80o(164, "Please specify a sender (From).");
            }
            // m(index) also fills null entries. One To recipient is enough, and Cc- or Bcc-only
            // sends need allowEmptyTo.
            for (index = 0; index < recipients.a(); index++)
            {
                if (m(index).a() == 0) { hasTo = true; break; }
            }
            if (!hasTo && !allowEmptyTo) {
                throw new ipm80o(165, "Please specify a recepient (To).");
            }
            // Only a live session gets RSET here; queue files get theirs when SendQueuedFile
            // replays them.
            if (queueStream == (ipm80d)null) { n("RSET"); }
            a(A_0 + " FROM: <" + ExtractAddress(returnPath.Length > 0 ? returnPath : from) + ">", queueStream);
            for (index = 0; index < recipients.a(); index++)
            {
                recipient = m(index);
                // Entries with an empty address are skipped, though they still count for the To
                // check above.
                if (recipient.c().Length == 0) { continue; }
                ////send each recipient addr no matter if it is TO, CC, or BCC
                try
                {
                    // Any extra parameters from e() follow the address after one space.
                    parameters = (recipient.e().Length > 0) ? " " + recipient.e() : "";
                    a("RCPT TO: <" + recipient.c() + ">" + parameters, queueStream);
                }
                catch (ipm80o e)
                {
                    if ((recipient.a() != 2) || stopOnBccErrors) {
                        throw e;
                    }
                    ((ipm80h4)this).g(e);
                }
            }
            ////begin sending the data
            a("DATA", queueStream);
            ////send the message header
            base.a(ab() + ipm80h4.ko, (ipm80g)queueStream);
            ////send the message body
            body = ao();
            // The progress total is b7() plus the body length. When it is zero, no body chunk or
            // transfer event is sent.
            bytesSent = b7();
            bytesTotal = bytesSent + body.Length;
            if (bytesTotal != 0)
            {
                base.m[0].tq = (long)bytesTotal; ////sets the total # of bytes to send
                base.l = 0;
                ci(0); ////tell the user sending has started
                data = new ipm80ee().a(body); ////temporary data holder
                a(ipm80e4.a(data).e(), 2, queueStream);
                //reset it to the original number of bytes
                if (bytesSent != 0) {
                    b(base.f, 2, 1, false, queueStream);
                }
                ck(0); ////tell the user we're done sending
            }
            ////send the crlf.crlf
            base.a((ipm80h4.ko), queueStream);
            ////send the data
            a(".", queueStream);
        }

        private void Send(int A_0)
        {
            // d(true) runs before any command, so the Date and Message-Id generated here are the
            // ones the header uses.
            d(true); // build message.		
            switch (A_0)
            {
                case 8:
                    SendMessage("SOML"); // Send (to terminal) or Mail	
                    break;
                case 7:
                    SendMessage("SAML"); // Send (to terminal) and Mail	
                    break;
                case 9:
                    SendMessage("SEND");
                    break;
                case 3:
                    SendMessage("MAIL");
                    break;
            }
        }

        /// <summary>
        /// Sends EXPN with the folded To list; the reply lines reach the listener through the
        /// currentAction 5 branch in a(string, ipm80d).
        /// </summary>
        private void Expand()
        {
            n(((ipm80h4)this).s.a("EXPN ", ah(), maxHeaderLength));
        }

        private void Verify()
        {
            // After VRFY, the recipient list is replaced by one entry holding the last reply line
            // in og.
            n(((ipm80h4)this).s.a("VRFY ", ah(), maxHeaderLength));
            recipients.Clear();
            recipients.Add((object)new ipm80er("", ((ipm80a7)this).og, "", 0));
        }

        ////reset all properties except for port and MTA/SMTPHost
        protected internal virtual void cf()
        {
            // Only message fields are cleared; user, password, helloHost, useEhlo,
            // maxHeaderLength, keepQueue, allowEmptyTo and stopOnBccErrors keep their values.
            generatedMessageId = generatedDate = returnPath = returnReceiptTo = dispositionNotificationTo = ((ipm80a7)this).f = messageText = otherHeaders = subject = replyTo = from = ipm80h4.km;
            messageId = date = "*";
            // Null forces ao() to encode the now cleared messageText again.
            messageBytes = (byte[])null;
            priority = importance = sensitivity = 0;
            recipients.Clear();
        }

        internal override void b9()
        {
            ((ipm80fk)this).az = 3;
        }

        ////connects to an smtp server and sends a hello message.
        private void Connect()
        {
            string clientHost;
            bool greeted;
            bool explicitTls;
            ipm80o ex;
            ipm80ap encoder;
            // Returns at once when cv() is true, so the Connect calls in ab and l reuse an open
            // session.
            if (cv()) { return; }
            clientHost = helloHost;
            // With no hello host set, the name comes from ipm80gg.a().
            if (helloHost.Length == 0) { clientHost = ipm80gg.a(); }
            ch(2, "Connecting to mail server.");
            cb();
            greeted = false;
            try
            {
                explicitTls = false;
                // cp() picks the TLS start. Mode 0 calls c5() at once unless c4() is 25, in which
                // case it uses STARTTLS; mode 1 always calls c5() at once; mode 2 always uses
                // STARTTLS; other values use neither.
                switch (cp())
                {
                    case 0:
                        if (c4() != 25) { c5(); } else { explicitTls = true; }
                        break;
                    case 1:
                        c5();
                        break;
                    case 2:
                        explicitTls = true;
                        break;
                    default:
                        break;
                }
                if (explicitTls)
                {
                    // STARTTLS order: read the greeting, send EHLO, send STARTTLS, then c5(). The
                    // greeting is not read again, and EHLO or HELO is repeated below.
                    n((string)null);
                    greeted = true;
                    n("EHLO " + clientHost);
                    n("STARTTLS");
                    c5();
                }
                if (!greeted)
                {
                    n((string)null); ////read the server greeting
                }
                ////try an ESMTP HELO first, and then a regular HELO if this fails
                bool heloOk;
                // heloOk true means HELO is still needed; it is cleared only when EHLO succeeds,
                // and an EHLO error is caught so HELO follows.
                heloOk = true;
                if (useEhlo)
                {
                    try
                    {
                        n("EHLO " + clientHost);
                        heloOk = false;
                    }
                    catch (ipm80o e)
                    {
                        ex = e;
                    }
                }
                if (heloOk) { n("HELO " + clientHost); }
                encoder = new ipm80ap(null, ((ipm80h4)this).w);
                encoder.xc = 1;
                switch (((ipm80a7)this).k)
                {
                    case 0:
                        // LOGIN is sent only when both user and password are non-empty. Each value
                        // is encoded and sent as its own line, and the 334 prompts pass n because
                        // they are 3xx.
                        if (user.Length > 0 && password.Length > 0)
                        {
                            ////plain, base64
                            n("AUTH LOGIN");
                            encoder.b(ipm80dl.f(user));
                            encoder.c(2);
                            n(ipm80dl.a(encoder.s()));
                            encoder.b(ipm80dl.f(password));
                            encoder.c(2);
                            n(ipm80dl.a(encoder.s()));
                        }
                        break;
                    case 1:
                        n("AUTH CRAM-MD5");
                        string challenge;
                        // The challenge is the text after the first space of the reply to AUTH
                        // CRAM-MD5.
                        challenge = ipm80dl.a(og, og.IndexOf(" ") + 1);
                        string data;
                        data = ipm80dl.a(a(ipm80dl.f(challenge), user, password));
                        n(data);
                        break;
                    case 2:
                        // Two steps: the first message is built with an empty last argument, and
                        // the second from the reply text starting at its first space.
                        n("AUTH NTLM " + a("NTLM", user, password, af(), ""));
                        n(a("NTLM", user, password, af(), ipm80dl.a(((ipm80a7)this).og, ((ipm80a7)this).og.IndexOf(" "))));
                        break;
                    case 6:
                        ////build the service principle name
                        string spn;
                        // c3() supplies the service name; when it is null or empty, "SMTP/" plus
                        // af() is used.
                        spn = c3();
                        if (spn == null || spn.Length == 0) { spn = "SMTP/" + af(); }
                        n("AUTH GSSAPI " + a("Kerberos", user, password, spn, ""));
                        n(e(ipm80dl.a(((ipm80a7)this).og, ((ipm80a7)this).og.IndexOf(" ") + 1), user));
                        break;
                }
            }
            catch (ipm80o e)
            {
                // Any protocol error while connecting closes the session before the error is
                // rethrown.
                ex = e;
                Disconnect();
                throw ex;
            }
        }

        ////disconnect if still connected
        private void Disconnect()
        {
            // QUIT and closing each ignore their own errors, so cleanup in finally blocks keeps
            // going.
            if (cv())
            {
                try
                {
                    ch(2, "Forcing disconnection from SMTP server.");
                    n("QUIT");
                }
                catch (System.Exception) { }
                ////close connection
                try { base.k(false); }
                catch (System.Exception) { }
            }
        }

        internal void v()
        {
            base.v();
        }

        /// <summary>
        /// True when no action is running.
        /// </summary>
        public bool n()
        {
            return currentAction == 0;
        }

        /// <summary>
        /// Runs one action; codes are 1 connect, 2 disconnect, 3/7/8/9 send, 4 reset, 5 expand, 6
        /// verify and 10 raw command.
        /// </summary>
        protected internal void l(int A_0)
        {
            // Code 0 goes straight to dn(), without the busy check or the lock.
            if (A_0 == 0) { dn(); return; }
            object lockObject;
            System.Threading.Monitor.Enter(lockObject=((ipm80h4)this).w);
            try
            {
                // A second action while one is running fails with 166; the check and the update
                // share the lock on w.
                if (currentAction != 0)
                {
                    ipm80o busyError;
                    busyError = new ipm80o(166, "Busy performing current action.");
                    throw busyError;
                }
                v();
                currentAction = A_0;
            }
            finally { System.Threading.Monitor.Exit(lockObject); }
            bool wasConnected;
            // When there was no session before, and the action is not 1, the finally block
            // disconnects. A single send or verify thus opens and closes its own session.
            wasConnected = cv() || A_0 == 1;
            ipm80o exception;
            try
            {
                switch (A_0)
                {
                    case 3:
                    case 7:
                    case 8:
                    case 9:
                        // Sends made while queueStream is set write to the queue file without
                        // connecting.
                        if (queueStream == (ipm80d)null) {
                            Connect();
                        }
                        Send(A_0);
                        break;
                    case 1:
                        Connect();
                        break;
                    case 2:
                        Disconnect();
                        break;
                    case 4:
                        cf();
                        break;
                    case 5:
                        Connect();
                        Expand();
                        break;
                    case 6:
                        Connect();
                        Verify();
                        break;
                    case 10:
                        Connect();
                        if (rawCommand.Length > 0) {
                            n(rawCommand);
                        }
                        break;
                }
            }
            catch (ipm80o e)
            {
                ((ipm80h4)this).d(e);
            }
            finally
            {
                // Errors are handed to d, and whatever ipm80h4.t holds afterwards is rethrown once
                // cleanup is done; for code 201, base.k(false) runs first.
                exception = ((ipm80h4)this).t;
                if (!wasConnected) Disconnect();
                System.Threading.Monitor.Enter(lockObject=((ipm80h4)this).w);
                try
                {
                    if (exception != null)
                    {
                        if (exception.a() == 201) { base.k(false); }
                        throw exception;
                    }
                }
                finally
                {
                    // currentAction returns to 0 even when an error is rethrown, so the next call
                    // is not refused as busy; dy() runs only without an error.
                    currentAction = 0;
                    System.Threading.Monitor.Exit(lockObject);
                }
                dy();
            }
        }

        /// <summary>
        /// Validates the index and fills a null slot before returning it.
        /// </summary>
        public ipm80er m(int A_0)
        {
            p(A_0);
            return (ipm80er)recipients.b(A_0);
        }

        ////if invalid index throw exception, else if a null entry, create one
        internal void p(int A_0)
        {
            // Valid indexes run from 0 to the count minus one; anything else throws 202.
            if ((A_0 < 0 || A_0 >= recipients.a()))
            {
                throw new ipm80o(202, "Invalid MessageRecipientIndex");
            }
            if ((recipients.b(A_0)) == null)
            {
                recipients.b((object)(new ipm80er()), A_0);
            }
        }
        public ipm80i z()
        {
            return recipients;
        }

        public void p(string value)
        {
            // Null becomes ipm80h4.km here and in the other string setters below that follow the
            // same pattern.
            user = (object)value != null ? value : ipm80h4.km;
        }
        public string au()
        {
            return user;
        }

        public void x(string value)
        {
            password = (object)value != null ? value : ipm80h4.km;
        }
        public string am()
        {
            return password;
        }

        /// <summary>
        /// af() returns c2(); the NTLM and GSSAPI steps in Connect use it.
        /// </summary>
        public string af()
        {
            return c2();
        }

        public void q(string value)
        {
            try
            {
                al(value);
            }
            catch (ipm80o e)
            {
                throw e;
            }
        }

        public int ac()
        {
            return c4();
        }

        public void n(int value)
        {
            u(value);
        }

        public string ae()
        {
            return from;
        }

        public void s(string value)
        {
            from = (object)value != null ? value : ipm80h4.km;
        }

        /// <summary>
        /// Sets the type-0 (To) entries through ipm80in.a; aa and m do the same for types 1 and 2.
        /// </summary>
        public void t(string value)
        {
            ipm80in.a(recipients, (object)value != null ? value : "", 0);
        }
        public string ah()
        {
            return ipm80in.a(recipients, 0);
        }

        public void aa(string value)
        {
            ipm80in.a(recipients, (object)value != null ? value : "", 1);
        }
        public string ak()
        {
            return ipm80in.a(recipients, 1);
        }

        public void m(string value)
        {
            ipm80in.a(recipients, (object)value != null ? value : "", 2);
        }
        public string bd()
        {
            return ipm80in.a(recipients, 2);
        }
        public string aq()
        {
            return returnPath;
        }

        public void w(string value)
        {
            // Stored through ipm80dl.j; the same applies to returnReceiptTo and
            // dispositionNotificationTo.
            returnPath = ipm80dl.j(value);
        }

        public string a9()
        {
            return replyTo;
        }

        public void u(string value)
        {
            replyTo = (object)value != null ? value : ipm80h4.km;
        }

        /// <summary>
        /// Returns the generated date after a send when the field is "*"; before any send it
        /// returns "*" itself.
        /// </summary>
        public string bb()
        {
            if (date.Equals("*") && generatedDate.Length > 0) {
                return generatedDate;
            } else return date;
        }

        public void r(string value)
        {
            date = value;
        }

        public string @as()
        {
            return subject;
        }

        public void ah(string value)
        {
            subject = (object)value != null ? value : ipm80h4.km;
        }

        public virtual string ce()
        {
            return otherHeaders;
        }

        public void ac(string value)
        {
            z(value);
        }
        protected internal string ar()
        {
            return otherHeaders;
        }

        protected internal void z(string value)
        {
            // Stored after passing through ipm80a7.a; a value starting with ipm80h4.ko makes
            // d(bool) use it as the whole header block.
            otherHeaders = ipm80a7.a(value);
        }

        ////returns the message as an array of bytes
        internal byte[] ao()
        {
            if (messageBytes == null)
            {
                try
                {
                    messageBytes = ((ipm80h4)this).s.a(messageText);
                }
                catch (ipm80o) { messageBytes = ipm80h4.b; }
            }
            return messageBytes;
        }

        ////stores the message as an array of bytes
        internal void b(byte[] A_0)
        {
            messageBytes = A_0;
        }
        public string i()
        {
            return ipm80dl.a((byte[])ao());
        }
        /// <summary>
        /// Dropping the cached bytes makes ao() encode this new text.
        /// </summary>
        public void d(string value)
        {
            messageText = (object)value != null ? value : ipm80h4.km;
            messageBytes = (byte[])null;
        }

        public string a1()
        {
            return helloHost;
        }

        public void ad(string value)
        {
            helloHost = (object)value != null ? value : ipm80h4.km;
        }

        public bool aa()
        {
            return allowEmptyTo;
        }

        public void f(bool value)
        {
            allowEmptyTo = value;
        }

        public int a7()
        {
            return maxHeaderLength;
        }

        public void k(int value)
        {
            // For example, -5 is stored as 0.
            maxHeaderLength = value > 0 ? value : 0;
        }

        public void o(string value)
        {
            // Action 10 connects and sends the command only when it is non-empty; n checks the
            // reply like any other command.
            rawCommand = (object)value != null ? value : ipm80h4.km;
            l(10);
        }

        public bool a4()
        {
            return useEhlo;
        }

        public void e(bool value)
        {
            useEhlo = value;
        }

        /// <summary>
        /// Under the lock on w, closes any earlier queue stream before opening A_0's file; open
        /// errors become 303.
        /// </summary>
        private void OpenQueueFile(string A_0)
        {
            object lockObject;
            System.Threading.Monitor.Enter(lockObject=((ipm80h4)this).w);
            try
            {
                try
                {
                    CloseQueueFile();
                    queueStream = new ipm80d(A_0);
                }
                catch (IOException e)
                {
                    throw new ipm80o(303, e.Message);
                }
            }
            finally { System.Threading.Monitor.Exit(lockObject); }
        }
        private void CloseQueueFile()
        {
            object lockObject;
            System.Threading.Monitor.Enter(lockObject=((ipm80h4)this).w);
            try
            {
                // queueStream is set to null in the finally block, even when d0() throws, so later
                // sends go to the server again.
                if (queueStream != (ipm80d)null)
                {
                    try
                    {
                        queueStream.d0();
                    }
                    catch (IOException) { ; }
                    finally
                    {
                        queueStream = (ipm80d)null;
                    }
                }
            }
            finally { System.Threading.Monitor.Exit(lockObject); }
        }

        /// <summary>
        /// Values 1 to 3 select the Priority header in d(bool); others write none.
        /// </summary>
        public void i(int value)
        {
            priority = value;
        }

        public int ai()
        {
            return priority;
        }

        /// <summary>
        /// Values 1 to 3 select the Sensitivity header; others write none.
        /// </summary>
        public void j(int A_0)
        {
            sensitivity = A_0;
        }

        public int an()
        {
            return sensitivity;
        }

        public string ag()
        {
            return returnReceiptTo;
        }

        public void ae(string value)
        {
            returnReceiptTo = ipm80dl.j(value);
        }

        public int aj()
        {
            return importance;
        }

        /// <summary>
        /// Values 1 to 3 select the Importance header; others write none.
        /// </summary>
        public void o(int value)
        {
            importance = value;
        }

        /// <summary>
        /// Same rule as bb: the generated id when the field is "*" and one exists, otherwise the
        /// stored value.
        /// </summary>
        public string at()
        {
            if (messageId.Equals("*") && generatedMessageId.Length > 0) {
                return generatedMessageId;
            } else return messageId;
        }

        public void ag(string value)
        {
            int start, end;
            // Null, empty and "*" are stored unchanged. Other values lose every leading '<' and
            // trailing '>'; for example, "<<abc>>" keeps "abc", which ipm80r.a combines with from
            // before brackets are added.
            if (value != (string)null && value.Length > 0 && !value.Equals("*"))
            {
                start = 0;
                end = value.Length;
                for (; start < value.Length && value[start] == '<';)
                {
                    start++;
                }
                for (; end > start && value[end - 1] == '>';)
                {
                    end--;
                }
                value = ipm80dl.a(value, start, end);
                value = "<" + (ipm80r.a(value, from) + ">");
            }
            messageId = value;
        }

        public string ap()
        {
            return dispositionNotificationTo;
        }

        public void af(string value)
        {
            dispositionNotificationTo = ipm80dl.j(value);
        }

        public override void cg(string A_0, int A_1, string A_2, string A_3)
        {
            // Forwards A_0, A_1 and A_2 to the listener; nothing happens without a listener, as in
            // the other forwarding overrides.
            if (listener != (ipm80dr)null) listener.a(A_0, A_1, A_2);
        }

        public override void ca(int A_0, string A_1)
        {
            // Zero logs "Connected."; any other value records error 162 through g.
            if (A_0 == 0) { ch(2, "Connected."); } else {
                ((ipm80h4)this).g(new ipm80o(162, "Error communicating with server."));
            }
        }

        public override void cb(int A_0, string A_1)
        {
            // Zero logs "Disconnected."; any other value records error 162 through g.
            if (A_0 == 0) { ch(2, "Disconnected."); } else {
                ((ipm80h4)this).g(new ipm80o(162, "Error communicating with server."));
            }
        }
        public override void ci(int A_0)
        {
            if (listener != (ipm80dr)null) listener.a(A_0);
        }

        public override void cj(int A_0, long A_1, byte[] A_2)
        {
            // Passes base.m[A_0].a(A_1) to the listener in place of A_2.
            if (listener != (ipm80dr)null) listener.a(A_0, A_1, base.m[A_0].a(A_1));
        }

        public override void ck(int A_0)
        {
            if (listener != (ipm80dr)null) listener.b(A_0);
        }

        public override void dv(int A_0, string A_1)
        {
            if (listener != (ipm80dr)null) listener.b(A_0, A_1);
        }

        public override void ch(int A_0, string A_1)
        {
            if (listener != (ipm80dr)null) listener.a(A_0, A_1);
        }

        public virtual void l(string A_0)
        {
            if (listener != (ipm80dr)null) listener.a(A_0);
        }
        /// <summary>
        /// Byte forms of the SMTP reply codes 220 and 250 and of the STARTTLS command followed by
        /// ipm80h4.ko.
        /// </summary>
        protected internal static byte[] oj = ipm80dl.e("220");

        protected internal static byte[] ok = ipm80dl.e("250");

        protected internal static byte[] ol = ipm80dl.e(string.Concat("STARTTLS", ipm80h4.ko));
    }
}
