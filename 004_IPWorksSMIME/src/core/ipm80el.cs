/*
 * Runs a news client over NNTP: every public action funnels through DoAction, which connects on
 * demand, sends a command through SendCommand and, for multi-line replies, sets receiveState and
 * pumps the connection in ReceiveResponse until the data callback av sets the state back to 0. av
 * routes each incoming line by state: header lines fill the article fields and headerList, body
 * lines fill articleText, and list lines become group, overview or search entries. Every parsed
 * item and status message is also forwarded to owner when one is attached. Article fields are
 * cleared before each fetch and rebuilt by appending, so they describe only the latest ARTICLE,
 * HEAD or BODY. currentAction blocks a second nonzero action from starting while one runs.
 */
using System;

namespace nsoftware.core
{
    /// <summary>
    /// Protocol state machine layered on ipm80a7; the base class supplies the connection and raises
    /// the overridden callbacks (av, ca, cb, ci, ck and the rest) that this class turns into NNTP
    /// parsing and owner events.
    /// </summary>
    internal class ipm80el : ipm80a7
    {
        /// <summary>
        /// Running count of body bytes for progress reports; each complete line adds its length
        /// plus 2 for the line ending, and ReceiveResponse resets it.
        /// </summary>
        private int bytesReceived = 0;
        /// <summary>
        /// Code of the action now running, 0 when idle; DoAction sets it only after any automatic
        /// connect and clears it in a finally block.
        /// </summary>
        private int currentAction = 0;
        /// <summary>
        /// Selects how av treats incoming data: 0 passes it to the base class, 1 parses header
        /// lines, 2 waits for the first body line, 3 reads body lines, and 4, 5 and 6 parse group,
        /// overview and search lines.
        /// </summary>
        private int receiveState = 0;
        /// <summary>
        /// Cap on body lines stored in articleText; 0 means no cap, and lines past the cap are
        /// still forwarded to owner but not stored.
        /// </summary>
        private int maxLines = 0;
        /// <summary>
        /// Width passed to the header builder in PostArticle; e(int) clamps negative values to 0
        /// and dk can read or set it as MaxHeaderLength.
        /// </summary>
        private int maxHeaderLength = 80;
        /// <summary>
        /// Counters taken from the GROUP reply by SelectGroup; the int getters report -1 when a
        /// value exceeds int.MaxValue.
        /// </summary>
        private long firstArticle = 0;
        private long lastArticle = 0;
        private long articleCount = 0;
        private int lineCount = 0;
        /// <summary>
        /// Scratch values for the list line being parsed; the parse methods reset them to 0 right
        /// after raising the per-line event, so dk only sees them during that event.
        /// </summary>
        private long groupListFirst = 0;
        private long groupListLast = 0;
        private long overviewNumber = 0;
        private long overviewSize = 0;
        private long overviewLines = 0;
        private long searchArticleNumber = 0;
        /// <summary>
        /// Article fields are filled by += as header lines arrive, so continuation lines extend the
        /// same field; ResetArticleFields empties them before each fetch.
        /// </summary>
        private String articleFrom = "";
        private String articleReplyTo = "";
        private String articleSubject = "";
        private String articleNewsgroups = "";
        private String articleReferences = "";
        private String articleOrganization = "";
        private String otherHeaders = "";
        private String rawCommand = "";
        /// <summary>
        /// Header and body buffers stay null unless PrepareArticleBuffers creates them, and av
        /// skips storing into whichever is null.
        /// </summary>
        private nsoftware.core.j2cs.ipm80k articleHeaders = null;
        private ipm80ee articleText = null;
        private String user = "";
        private String password = "";
        private String currentGroup = "";
        private String currentArticle = "";
        private String lastHeaderName = "";
        /// <summary>
        /// Sent verbatim as the argument of NEWGROUPS by action 4.
        /// </summary>
        private String newGroupsSince = "000101 000000";
        /// <summary>
        /// Sent verbatim as the argument of XOVER by action 5.
        /// </summary>
        private String overviewRange = "-";
        private String searchHeader = "";
        private String searchPattern = "";
        private String searchRange = "";
        /// <summary>
        /// Collects chunks of one list line until a chunk ends the line, then is parsed and
        /// cleared.
        /// </summary>
        private ipm80ee lineBuffer = new ipm80ee();
        /// <summary>
        /// True when the next body chunk begins a new line, so the leading-dot check applies only
        /// at line starts and not to the tail of a split line.
        /// </summary>
        private bool atLineStart = false;
        private String articleDate = "";
        private String messageId = "";
        /// <summary>
        /// Event sink; set only when the constructor or cc receives an ipm80hg, and every
        /// forwarding method does nothing while it is null.
        /// </summary>
        private ipm80hg owner = null;
        private nsoftware.core.j2cs.ipm80i headerList = new nsoftware.core.j2cs.ipm80i();
        private nsoftware.core.j2cs.ipm80i overviewList = new nsoftware.core.j2cs.ipm80i();
        private nsoftware.core.j2cs.ipm80i groupList = new nsoftware.core.j2cs.ipm80i();
        /// <summary>
        /// Limits on stored entries: -1 means unlimited, 0 stores nothing, and any other value caps
        /// the list size while owner still receives every entry.
        /// </summary>
        private int headerLimit = -1;
        private int articleInfoLimit = -1;
        private int groupInfoLimit = -1;

        /// <summary>
        /// The two setup calls are guarded so an ipm80o from either is swallowed and construction
        /// still reaches ResetArticleFields; 563 is passed when oc is true, otherwise 119.
        /// </summary>
        public ipm80el(Object A_0, Object A_1) : base(A_0, A_1)
        {
            if (A_0 is ipm80hg)
            {
                owner = (ipm80hg) (A_0);
            }

            try
            {
                s(5000);
                u(oc ? 563 : 119);
            }
            catch (ipm80o)
            {
            }

            base.n = 119;
            e(ipm80h4.k);
            ResetArticleFields();
        }

        /// <summary>
        /// Re-captures owner whenever a new ipm80hg is supplied, then lets the base class handle
        /// the object as well.
        /// </summary>
        public override void cc(Object A_0)
        {
            if (A_0 is ipm80hg)
            {
                owner = (ipm80hg) (A_0);
            }

            base.cc(A_0);
        }

        /// <summary>
        /// Handles named settings: A_0.a matches the name and A_0.b chooses between reading, which
        /// returns the value as text, and writing, which stores A_0.g and falls through to return
        /// ipm80h4.km. Unmatched names go to base.dk.
        /// </summary>
        protected internal override String dk(ipm80f4 A_0)
        {
            if (A_0.a("MaxHeaderLength"))
            {
                if (A_0.b())
                {
                    return ipm80h4.km + aw();
                }

                // Goes through e(int), so a negative MaxHeaderLength is stored as 0.
                e(A_0.g());
            }
            else if (A_0.a("ArticleInfoLimit"))
            {
                if (A_0.b())
                {
                    return ipm80h4.km + articleInfoLimit;
                }

                articleInfoLimit = A_0.g();
            }
            else if (A_0.a("GroupInfoLimit"))
            {
                if (A_0.b())
                {
                    return ipm80h4.km + groupInfoLimit;
                }

                groupInfoLimit = A_0.g();
            }
            else if (A_0.a("HeaderLimit"))
            {
                if (A_0.b())
                {
                    return ipm80h4.km + headerLimit;
                }

                headerLimit = A_0.g();
            }
            else if (A_0.a("ArticleCount"))
            {
                return "" + articleCount;
            }
            else if (A_0.a("FirstArticle"))
            {
                return "" + firstArticle;
            }
            else if (A_0.a("LastArticle"))
            {
                return "" + lastArticle;
            }
            else if (A_0.a("GroupListFirstArticle"))
            {
                return "" + groupListFirst;
            }
            else if (A_0.a("GroupListLastArticle"))
            {
                return "" + groupListLast;
            }
            else if (A_0.a("GroupOverviewArticleNumber"))
            {
                return "" + overviewNumber;
            }
            else if (A_0.a("GroupOverviewArticleSize"))
            {
                return "" + overviewSize;
            }
            else if (A_0.a("GroupOverviewArticleLines"))
            {
                return "" + overviewLines;
            }
            else if (A_0.a("GroupSearchArticleNumber"))
            {
                return "" + searchArticleNumber;
            }
            else
            {
                return base.dk(A_0);
            }

            return ipm80h4.km;
        }

        /// <summary>
        /// Each parameterless method here only forwards a fixed code to c; DoAction maps 1 to
        /// connect, 2 to disconnect, 3 to LIST, 4 to NEWGROUPS, 5 to XOVER, 6 to ARTICLE, 7 to
        /// HEAD, 8 to BODY, 9 to POST, 10 to clearing the article fields and 11 to XPAT.
        /// </summary>
        public void bh()
        {
            c(1);
        }

        public void p()
        {
            c(2);
        }

        public void av()
        {
            c(6);
        }

        public void au()
        {
            c(8);
        }

        public void bb()
        {
            c(7);
        }

        public void z()
        {
            c(5);
        }

        public void u()
        {
            c(11);
        }

        public void n()
        {
            c(3);
        }

        public void a4()
        {
            c(4);
        }

        public String s(String A_0)
        {
            return ipm80cg.a(A_0);
        }

        public void ap()
        {
            c(9);
        }

        public void ag()
        {
            c(10);
        }

        public void a(nsoftware.core.j2cs.ipm80g A_0)
        {
            c(A_0);
            if (base.i != null)
                base.g = ipm80h4.km;
        }

        /// <summary>
        /// Sends one command and reads reply lines until a final one arrives; the last reply line
        /// is left in og, where callers such as SelectGroup parse it. ConnectToServer passes null
        /// when opening the connection, and nothing is logged for it.
        /// </summary>
        private void SendCommand(String A_0)
        {
            bool failed;
            int length;
            if (A_0 != null)
            {
                // ch forwards to owner.b with a kind code: 0 for sent commands, 1 for reply lines
                // and 2 for status text; the password in AUTHINFO PASS is replaced with asterisks
                // before logging.
                ch(0, A_0.StartsWith("AUTHINFO PASS ", StringComparison.Ordinal) ? "AUTHINFO PASS ********" : A_0);
            }

            d(A_0, ipm80h4.ko);
            failed = false;
            while (true)
            {
                ch(1, og);
                length = og.Length;
                // A line with '-' at index 3 is treated as a continuation and skipped; otherwise
                // the first digit decides. For example, "100 help follows" keeps looping, "211 5 1
                // 5 misc.test" or "340 send article" returns, and "480 auth required" or an empty
                // line throws error 181 with the reply text.
                if (!((length > 3) && (og[3] == '-')))
                {
                    if (length <= 0)
                    {
                        failed = true;
                    }
                    else
                        switch (og[0])
                        {
                            case '1':
                                break;
                            case '2':
                            case '3':
                                return;
                            default:
                                failed = true;
                                break;
                        }
                }

                if (failed)
                {
                    throw new ipm80o(181, "NNTP protocol error. " + og + ".");
                }

                // az() runs before the next pass, and og is logged and checked again at the top of
                // the loop.
                az();
            }
        }

        /// <summary>
        /// Clears the list that this kind of reply fills: 1 clears headerList, 4 groupList and 5
        /// overviewList. BODY (2) keeps the previous headers, and search results (6) are never
        /// stored.
        /// </summary>
        private void ReceiveResponse(int A_0)
        {
            switch (A_0)
            {
                case 1:
                    // article
                    headerList.Clear();
                    break;
                case 4:
                    // group
                    groupList.Clear();
                    break;
                case 5:
                    // overview
                    overviewList.Clear();
                    break;
            }

            receiveState = A_0;
            bytesReceived = 0;
            lineBuffer.c();
            p(true);
            // dl() drives the callbacks; av sets receiveState to 0 when it meets the terminating
            // line, which ends this loop. A dropped connection throws 32000 instead.
            while (receiveState != 0)
            {
                if (!cv())
                {
                    throw new ipm80o(32000, "Connection closed.");
                }

                dl();
            }

            p(false);
        }

        private void ResetArticleFields()
        {
            lastHeaderName = "";
            searchRange = "";
            searchPattern = "";
            searchHeader = "";
            rawCommand = "";
            base.f = "";
            otherHeaders = "";
            articleOrganization = "";
            articleReferences = "";
            articleNewsgroups = "";
            articleSubject = "";
            messageId = "";
            articleDate = "";
            articleReplyTo = "";
            articleFrom = "";
            articleHeaders = null;
            articleText = null;
            lineCount = 0;
        }

        /// <summary>
        /// Does nothing when already connected. Otherwise it reads the greeting, then sends
        /// AUTHINFO USER and AUTHINFO PASS only when each value is non-empty. On any ipm80o it
        /// tries to disconnect, ignores errors from that, and rethrows the original.
        /// </summary>
        private void ConnectToServer()
        {
            if (!cv())
            {
                ch(2, "Connecting to news server.");
                cb();
                try
                {
                    SendCommand((String) (null));
                    if (user.Length > 0)
                        SendCommand("AUTHINFO USER " + user);
                    if (password.Length > 0)
                        SendCommand("AUTHINFO PASS " + password);
                }
                catch (ipm80o ex)
                {
                    try
                    {
                        DisconnectFromServer();
                    }
                    catch (ipm80o)
                    {
                    }

                    throw ex;
                }
            }
        }

        /// <summary>
        /// The finally block runs k(false) even when QUIT or its reply fails.
        /// </summary>
        private void DisconnectFromServer()
        {
            if (cv())
            {
                try
                {
                    ch(2, "Forcing disconnection from NNTP server.");
                    SendCommand("QUIT");
                }
                finally
                {
                    k(false);
                }
            }
        }

        /// <summary>
        /// Checks From, Subject and a target group before sending POST, so a missing field fails
        /// before any data goes out. SendCommand must see a 2xx or 3xx reply to POST, otherwise it
        /// throws before headers are written.
        /// </summary>
        private void PostArticle()
        {
            String groups;
            nsoftware.core.j2cs.ipm80k headers;
            int index;
            long fileLength;
            long totalLength;
            if (articleFrom.Length == 0)
            {
                throw new ipm80o(184, "Please specify a sender (From).");
            }

            if (articleSubject.Length == 0)
            {
                throw new ipm80o(185, "Please specify a subject (Subject).");
            }

            if ((articleNewsgroups.Length == 0) && (currentGroup.Length == 0))
            {
                throw new ipm80o(186, "Please specify at least a newsgroup to post to (CurrentGroup or Newsgroups).");
            }

            // Newsgroups wins over currentGroup: with articleNewsgroups empty and currentGroup
            // "comp.test", the header becomes "Newsgroups: comp.test".
            groups = (articleNewsgroups.Length > 0) ? (articleNewsgroups) : (currentGroup);
            SendCommand("POST");
            headers = new nsoftware.core.j2cs.ipm80k();
            headers.a(((ipm80h4) this).s.a("From: ", articleFrom, maxHeaderLength) + ipm80h4.ko);
            headers.a(((ipm80h4) this).s.a("Subject: ", articleSubject, maxHeaderLength) + ipm80h4.ko);
            headers.a(((ipm80h4) this).s.a("Newsgroups: " + groups, maxHeaderLength) + ipm80h4.ko);
            // Adds a Content-Type with the charset only when otherHeaders has none at a line
            // start: index 0 counts as a line start, and so does an index directly after the
            // two-character ko; a match anywhere else still adds the header.
            if (((ipm80h4) this).s.e().Length > 0)
            {
                index = otherHeaders.ToLower().IndexOf("content-type:");
                if ((index == -1) || ((index > 0) && (otherHeaders.LastIndexOf(ipm80h4.ko, index) + 2 != index)))
                {
                    headers.a(((ipm80h4) this).s.a("Content-Type: text/plain; charset=" + ((ipm80h4) this).s.e(), maxHeaderLength) + ipm80h4.ko);
                }
            }

            if (articleReplyTo.Length > 0)
                headers.a(((ipm80h4) this).s.a("Reply-To: ", articleReplyTo, maxHeaderLength) + ipm80h4.ko);
            if (articleReferences.Length > 0)
                headers.a(((ipm80h4) this).s.a("References: " + articleReferences, maxHeaderLength) + ipm80h4.ko);
            if (articleOrganization.Length > 0)
                headers.a(((ipm80h4) this).s.a("Organization: ", articleOrganization, maxHeaderLength) + ipm80h4.ko);
            if (otherHeaders.Length > 0)
                headers.a(otherHeaders);
            // The extra ko after the last header gives the blank line that ends the header block.
            headers.a(ipm80h4.ko);
            ai(headers.a());
            fileLength = b7();
            totalLength = fileLength;
            if (articleText != null)
            {
                totalLength += articleText.a();
            }

            // Body size is articleText's length plus b7(); with both zero no body is sent.
            // Otherwise owner gets ci(0) and ck(0) around the b calls, which send articleText's
            // bytes first and then base.f when b7() is nonzero.
            if (totalLength != 0)
            {
                base.m[0].tq = totalLength;
                base.l = 0;
                ci(0);
                if (articleText != null)
                    b(ipm80e4.a(articleText).e(), 2);
                if (fileLength != 0)
                    b(base.f, 2, 1, false);
                ck(0);
            }

            c(ipm80h4.k);
            // SendCommand checks the server's reply to the lone terminating dot, so a rejected
            // post throws here.
            SendCommand(".");
        }

        /// <summary>
        /// Joins the three values with single spaces, e.g. header "Subject", range "1-100" and
        /// pattern "*test*" give "XPAT Subject 1-100 *test*"; an empty value leaves a double space.
        /// </summary>
        private void SearchHeaders()
        {
            String arguments;
            arguments = searchHeader + " " + searchRange + " " + searchPattern;
            SendCommand("XPAT " + arguments);
        }

        /// <summary>
        /// The GROUP reply is read as "code count first last ...": for "211 120 3001 3120
        /// comp.test", the code token is skipped and count=120, first=3001, last=3120. Any failure
        /// clears currentGroup before the error propagates.
        /// </summary>
        private void SelectGroup()
        {
            try
            {
                SendCommand("GROUP " + currentGroup);
                ipm80e0 tokens = new ipm80e0(og, " ");
                tokens.a();
                articleCount = long.Parse(tokens.a());
                firstArticle = long.Parse(tokens.a());
                lastArticle = long.Parse(tokens.a());
            }
            catch (System.FormatException)
            {
                currentGroup = "";
                throw new ipm80o(181, "NNTP protocol error.");
            }
            catch (ipm80o ex)
            {
                currentGroup = "";
                throw ex;
            }
        }

        /// <summary>
        /// Article buffers are created only when e is nonzero; otherwise av stores no raw headers
        /// or text, and t() and ak() return ipm80h4.km.
        /// </summary>
        private void PrepareArticleBuffers()
        {
            ResetArticleFields();
            if (((ipm80au) this).e != 0)
            {
                articleHeaders = new nsoftware.core.j2cs.ipm80k();
                articleText = new ipm80ee();
            }
        }

        /// <summary>
        /// A LIST or NEWGROUPS line is "name last first flag", with last before first, e.g.
        /// "misc.test 3120 3001 y". A number that fails to parse keeps the field's previous value,
        /// which is 0 here because the fields are reset after each line.
        /// </summary>
        private void ParseGroupLine(String A_0)
        {
            ipm80e0 tokens = new ipm80e0(A_0, " ");
            String name = tokens.a();
            String last = tokens.a();
            String first = tokens.a();
            bool active = ipm80dl.c(tokens.a(), "Y");
            int firstNumber = 0;
            int lastNumber = 0;
            try
            {
                groupListFirst = long.Parse(first);
                groupListLast = long.Parse(last);
            }
            catch (System.FormatException)
            {
            }

            // Values beyond int range are reported as -1: a first article of 3000000000 gives
            // firstNumber -1.
            firstNumber = (int) (groupListFirst);
            if (groupListFirst > 2147483647L)
            {
                firstNumber = -1;
            }

            lastNumber = (int) (groupListLast);
            if (groupListLast > 2147483647L)
            {
                lastNumber = -1;
            }

            a(name, firstNumber, lastNumber, active);
            groupListFirst = 0;
            groupListLast = 0;
        }

        /// <summary>
        /// An XOVER line is tab-separated as number, subject, from, date, message id, references,
        /// bytes and lines; subject and from pass through s.d, and whatever tokens remain go out
        /// through tokens.b() as the last argument.
        /// </summary>
        private void ParseOverviewLine(String A_0)
        {
            ipm80e0 tokens = new ipm80e0(A_0, "\t");
            int number = 0;
            int size = 0;
            int lines = 0;
            String numberText = tokens.a();
            String subject = ((ipm80h4) this).s.d(tokens.a());
            String from = ((ipm80h4) this).s.d(tokens.a());
            String date = tokens.a();
            String id = tokens.a();
            String references = tokens.a();
            String sizeText = tokens.a();
            String linesText = tokens.a();
            try
            {
                overviewNumber = long.Parse(numberText);
                overviewSize = long.Parse(sizeText);
                overviewLines = long.Parse(linesText);
            }
            catch (System.FormatException)
            {
            }

            number = (int) (overviewNumber);
            if (overviewNumber > 2147483647L)
            {
                number = -1;
            }

            size = (int) (overviewSize);
            if (overviewSize > 2147483647L)
            {
                size = -1;
            }

            lines = (int) (overviewLines);
            if (overviewLines > 2147483647L)
            {
                lines = -1;
            }

            a(number, subject, from, date, id, references, size, lines, tokens.b());
            overviewNumber = 0;
            overviewSize = 0;
            overviewLines = 0;
        }

        /// <summary>
        /// An XPAT line is an article number followed by the matched text, e.g. "3005 Re: test".
        /// Any exception, including a bad number, is wrapped in ipm80o, which av reports through g
        /// while reading continues.
        /// </summary>
        private void ParseSearchLine(String A_0)
        {
            try
            {
                nsoftware.core.j2cs.ipm80j tokens = new nsoftware.core.j2cs.ipm80j(A_0);
                searchArticleNumber = long.Parse(tokens.b());
                int number = (int) (searchArticleNumber);
                if (searchArticleNumber > 2147483647L)
                {
                    number = -1;
                }

                a(number, tokens.b());
            }
            catch (System.Exception inner)
            {
                ipm80o ex = new ipm80o(inner);
                throw ex;
            }
            finally
            {
                searchArticleNumber = 0;
            }
        }

        internal void v()
        {
            base.v();
            ((ipm80h4) this).s.b();
        }

        /// <summary>
        /// True when no action is running.
        /// </summary>
        public bool @as()
        {
            return currentAction == 0;
        }

        public void c(int A_0)
        {
            DoAction(A_0);
        }

        /// <summary>
        /// Code 0 goes to dn() and skips the busy check. Every other code throws 187 while an
        /// action is running, and connects first unless it is 1 or 2, so even 10, 12 and 13 open a
        /// connection. That connect runs before currentAction is set, so its failure leaves the
        /// object idle.
        /// </summary>
        private void DoAction(int A_0)
        {
            if (A_0 == 0)
            {
                dn();
            }
            else
            {
                if (currentAction != 0)
                {
                    throw new ipm80o(187, "Busy performing current action.");
                }

                v();
                if (!cv() && A_0 != 1 && A_0 != 2)
                {
                    ConnectToServer();
                }

                currentAction = A_0;
                try
                {
                    // An ipm80o from the action goes to d(ex) rather than escaping directly; the
                    // cleanup below still runs.
                    try
                    {
                        switch (A_0)
                        {
                            case 1:
                                ConnectToServer();
                                break;
                            case 2:
                                DisconnectFromServer();
                                break;
                            case 3:
                                SendCommand("LIST");
                                ReceiveResponse(4);
                                break;
                            case 4:
                                SendCommand("NEWGROUPS " + newGroupsSince);
                                ReceiveResponse(4);
                                break;
                            case 5:
                                if (((ipm80h4) this).s.c() == 1)
                                {
                                    ((ipm80h4) this).s.b(ipm80dl.aae);
                                }

                                SendCommand("XOVER " + overviewRange);
                                ReceiveResponse(5);
                                break;
                            case 6:
                                PrepareArticleBuffers();
                                SendCommand("ARTICLE " + currentArticle);
                                ReceiveResponse(1);
                                break;
                            case 7:
                                PrepareArticleBuffers();
                                SendCommand("HEAD " + currentArticle);
                                ReceiveResponse(1);
                                break;
                            case 8:
                                PrepareArticleBuffers();
                                if (((ipm80h4) this).s.c() == 1)
                                {
                                    ((ipm80h4) this).s.b(ipm80dl.aae);
                                }

                                SendCommand("BODY " + currentArticle);
                                ReceiveResponse(2);
                                break;
                            case 10:
                                ResetArticleFields();
                                break;
                            case 9:
                                PostArticle();
                                break;
                            case 11:
                                SearchHeaders();
                                ReceiveResponse(6);
                                break;
                            // Code 13 is reached through f(String) and code 12 through w(String);
                            // an empty rawCommand sends nothing.
                            case 13:
                                SelectGroup();
                                break;
                            case 12:
                                if (rawCommand.Length > 0)
                                    SendCommand(rawCommand);
                                break;
                        }
                    }
                    catch (ipm80o ex)
                    {
                        d(ex);
                    }
                }
                finally
                {
                    // When t is set, t.a() equal to 201 triggers k(false) before dy(); the inner
                    // finally clears currentAction even if these calls throw.
                    try
                    {
                        if (((ipm80h4) this).t != null)
                        {
                            if (((ipm80h4) this).t.a() == 201)
                                k(false);
                            dy();
                        }
                    }
                    finally
                    {
                        currentAction = 0;
                    }
                }
            }
        }

        public String bd()
        {
            return c2();
        }

        public void v(String A_0)
        {
            try
            {
                al(A_0);
            }
            catch (ipm80o ex)
            {
                throw ex;
            }
        }

        public int a9()
        {
            return c4();
        }

        public void d(int A_0)
        {
            try
            {
                u(A_0);
            }
            catch (ipm80o ex)
            {
                throw ex;
            }
        }

        public String am()
        {
            return user;
        }

        /// <summary>
        /// Null becomes ipm80h4.km here and in the other string setters below, so the Length checks
        /// in ConnectToServer and PostArticle never see null.
        /// </summary>
        public void j(String A_0)
        {
            user = (A_0 != null) ? (A_0) : (ipm80h4.km);
        }

        public String ae()
        {
            return password;
        }

        public void q(String A_0)
        {
            password = (A_0 != null) ? (A_0) : (ipm80h4.km);
        }

        public String ab()
        {
            return articleFrom;
        }

        public void i(String A_0)
        {
            articleFrom = ipm80dl.j(A_0);
        }

        public String a0()
        {
            return articleReplyTo;
        }

        public void g(String A_0)
        {
            articleReplyTo = (A_0 != null) ? (A_0) : (ipm80h4.km);
        }

        public String r()
        {
            return articleSubject;
        }

        public void e(String A_0)
        {
            articleSubject = ipm80dl.j(A_0);
        }

        public String ax()
        {
            return articleNewsgroups;
        }

        public void o(String A_0)
        {
            articleNewsgroups = (A_0 != null) ? (A_0) : (ipm80h4.km);
        }

        public String ai()
        {
            return articleReferences;
        }

        public void m(String A_0)
        {
            articleReferences = ipm80dl.j(A_0);
        }

        public String ar()
        {
            return articleOrganization;
        }

        public void t(String A_0)
        {
            articleOrganization = (A_0 != null) ? (A_0) : (ipm80h4.km);
        }

        public String bf()
        {
            return otherHeaders;
        }

        public void p(String A_0)
        {
            otherHeaders = ipm80dl.h(A_0);
        }

        /// <summary>
        /// Returns the raw header block rebuilt by av, with each header as "Name: value" plus ko;
        /// continuation lines are stored as a leading space plus the value.
        /// </summary>
        public String t()
        {
            return (articleHeaders == null) ? (ipm80h4.km) : (articleHeaders.a());
        }

        public String ak()
        {
            return (articleText != null) ? (articleText.b()) : (ipm80h4.km);
        }

        internal void u(String A_0)
        {
            articleHeaders = new nsoftware.core.j2cs.ipm80k(A_0);
        }

        internal String at()
        {
            return t();
        }

        internal void b(byte[] A_0)
        {
            articleText = new ipm80ee().a(A_0);
        }

        internal byte[] w()
        {
            return (articleText == null) ? (ipm80h4.b) : (articleText.e());
        }

        /// <summary>
        /// Null drops the body, so PostArticle then sends only what b7() reports; otherwise the
        /// text is encoded with s.a and tagged with s.e().
        /// </summary>
        public void n(String A_0)
        {
            if (A_0 == null)
            {
                articleText = null;
            }
            else
            {
                articleText = new ipm80ee().d(((ipm80h4) this).s.a(A_0));
                articleText.b(((ipm80h4) this).s.e());
            }
        }

        public String a1()
        {
            return newGroupsSince;
        }

        public void h(String A_0)
        {
            newGroupsSince = (A_0 != null) ? (A_0) : (ipm80h4.km);
        }

        public String s()
        {
            return currentGroup;
        }

        /// <summary>
        /// Assigning a non-empty group immediately runs GROUP through DoAction, so it connects if
        /// needed, throws 187 during another action, and clears currentGroup again if the server
        /// rejects it.
        /// </summary>
        public void f(String A_0)
        {
            currentGroup = (A_0 != null) ? (A_0) : (ipm80h4.km);
            if (currentGroup.Length > 0)
                DoAction(13);
        }

        /// <summary>
        /// These three getters report -1 above int.MaxValue, e.g. lastArticle 3000000000 returns
        /// -1, while dk returns the full long.
        /// </summary>
        public int al()
        {
            if (firstArticle > 2147483647L)
            {
                return -1;
            }
            else
                return (int) (firstArticle);
        }

        public int y()
        {
            if (lastArticle > 2147483647L)
            {
                return -1;
            }
            else
                return (int) (lastArticle);
        }

        public int ao()
        {
            if (articleCount > 2147483647L)
            {
                return -1;
            }
            else
                return (int) (articleCount);
        }

        public String a7()
        {
            return currentArticle;
        }

        public void k(String A_0)
        {
            if (A_0 == null)
            {
                A_0 = ipm80h4.km;
            }

            if (!A_0.Equals(currentArticle))
                currentArticle = A_0;
        }

        public String aq()
        {
            return overviewRange;
        }

        public void x(String A_0)
        {
            overviewRange = (A_0 != null) ? (A_0) : (ipm80h4.km);
        }

        public int aw()
        {
            return maxHeaderLength;
        }

        /// <summary>
        /// Negative widths clamp to 0: e(-5) stores 0 and e(72) stores 72.
        /// </summary>
        public void e(int A_0)
        {
            maxHeaderLength = (A_0 > 0) ? (A_0) : (0);
        }

        /// <summary>
        /// Assigning a raw command sends it at once as action 12; only the reply status is checked.
        /// </summary>
        public void w(String A_0)
        {
            rawCommand = (A_0 != null) ? (A_0) : (ipm80h4.km);
            DoAction(12);
        }

        public int ah()
        {
            return maxLines;
        }

        /// <summary>
        /// Stored as given; a negative value stores no body lines at all, because lineCount &lt;=
        /// maxLines is never true and only 0 means unlimited.
        /// </summary>
        public void f(int A_0)
        {
            maxLines = A_0;
        }

        public String aa()
        {
            return searchHeader;
        }

        public void l(String A_0)
        {
            searchHeader = (A_0 == null) ? (ipm80h4.km) : (A_0);
        }

        public String bg()
        {
            return searchPattern;
        }

        public void y(String A_0)
        {
            searchPattern = (A_0 != null) ? (A_0) : (ipm80h4.km);
        }

        public String ac()
        {
            return searchRange;
        }

        public void r(String A_0)
        {
            searchRange = (A_0 != null) ? (A_0) : (ipm80h4.km);
        }

        public String aj()
        {
            return articleDate;
        }

        public String x()
        {
            return messageId;
        }

        public nsoftware.core.j2cs.ipm80i q()
        {
            return headerList;
        }

        public nsoftware.core.j2cs.ipm80i af()
        {
            return overviewList;
        }

        public nsoftware.core.j2cs.ipm80i an()
        {
            return groupList;
        }

        /// <summary>
        /// Forwards only the first three values to owner; A_3 is not used.
        /// </summary>
        public override void cg(String A_0, int A_1, String A_2, String A_3)
        {
            if (owner != null)
            {
                owner.a(A_0, A_1, A_2);
            }
        }

        /// <summary>
        /// Status 0 logs "Connected." through ch; any other status raises error 182 through g. cb
        /// below follows the same rule for disconnection.
        /// </summary>
        public override void ca(int A_0, String A_1)
        {
            if (A_0 == 0)
            {
                ch(2, "Connected.");
            }
            else
            {
                g(new ipm80o(182, "Error communicating with server."));
            }
        }

        public override void cb(int A_0, String A_1)
        {
            if (A_0 == 0)
            {
                ch(2, "Disconnected.");
            }
            else
            {
                g(new ipm80o(182, "Error communicating with server."));
            }
        }

        /// <summary>
        /// Called with one chunk of data and A_1 true when the chunk ends its line; the branch is
        /// chosen by receiveState, which ReceiveResponse set for the reply being read.
        /// </summary>
        public override void av(byte[] A_0, bool A_1)
        {
            ipm80o error;
            String line;
            String name;
            String value;
            switch (receiveState)
            {
                case 0:
                    base.av(A_0, A_1);
                    break;
                case 1:
                    // header
                    if (A_1)
                    {
                        // The empty line ends the headers: base.a(0L) runs only when base.g is
                        // non-empty, its errors go to both d and g, and the state moves to 2 so
                        // the next line starts the body.
                        if (A_0.Length == 0)
                        {
                            if (base.g.Length > 0)
                            {
                                try
                                {
                                    base.a(0L);
                                }
                                catch (ipm80o ex)
                                {
                                    error = ex;
                                    d(error);
                                    g(error);
                                }
                            }

                            atLineStart = true;
                            receiveState = 2;
                        }
                        else if ((A_0.Length == 1) && (A_0[0] == 46))
                        {
                            receiveState = 0;
                        }
                        else
                        {
                            line = ipm80dl.a(A_0);
                            name = ipm80a.c(line);
                            value = ipm80a.b(line);
                            a(name, value);
                            // An empty name marks a continuation line, so lastHeaderName keeps the
                            // previous name and the value is added to that same field, e.g.
                            // "Subject: Hello" then " world" both go into articleSubject.
                            if (name.Length > 0)
                            {
                                lastHeaderName = name;
                            }

                            if (articleHeaders != null)
                            {
                                if (name.Length > 0)
                                {
                                    articleHeaders.a(name).a(":");
                                }

                                articleHeaders.a(" ").a(value).a(ipm80h4.ko);
                            }

                            // A Content-Type value is passed to s.e and articleText is retagged
                            // from s.a(); Subject, From and Reply-To values are first decoded
                            // through s.d before being appended.
                            if (ipm80dl.c(lastHeaderName, "Content-Type"))
                            {
                                ((ipm80h4) this).s.e(value);
                                if (articleText != null)
                                {
                                    articleText.b(((ipm80h4) this).s.a());
                                }
                            }
                            else if (ipm80dl.c(lastHeaderName, "Subject") || (ipm80dl.c(lastHeaderName, "From")) || (ipm80dl.c(lastHeaderName, "Reply-To")))
                            {
                                value = ((ipm80h4) this).s.d(value);
                            }

                            if (ipm80dl.c(lastHeaderName, "from"))
                            {
                                articleFrom += value;
                            }
                            else if (ipm80dl.c(lastHeaderName, "reply-to"))
                            {
                                articleReplyTo += value;
                            }
                            else if (ipm80dl.c(lastHeaderName, "newsgroups"))
                            {
                                articleNewsgroups += value;
                            }
                            else if (ipm80dl.c(lastHeaderName, "references"))
                            {
                                articleReferences += value;
                            }
                            else if (ipm80dl.c(lastHeaderName, "organization"))
                            {
                                articleOrganization += value;
                            }
                            else if (ipm80dl.c(lastHeaderName, "subject"))
                            {
                                articleSubject += value;
                            }
                            else if (ipm80dl.c(lastHeaderName, "message-id"))
                            {
                                messageId += value;
                            }
                            else if (ipm80dl.c(lastHeaderName, "date"))
                            {
                                articleDate += value;
                            }
                        }
                    }

                    break;
                case 2:
                case 3:
                    // body
                    if (receiveState == 2)
                    {
                        ci(1);
                        receiveState = 3;
                        lineCount = 0;
                        atLineStart = true;
                        if (A_0.Length == 0)
                        {
                            return;
                        }
                    }

                    // At a line start, a lone dot ends the body with cc() and ck(1). Any other
                    // dot-led line goes through ipm80dl.h from offset 1, following the NNTP rule
                    // that doubles a leading dot.
                    if (atLineStart && (A_0.Length > 0) && (A_0[0] == 46))
                    {
                        if (A_0.Length == 1)
                        {
                            cc();
                            ck(1);
                            receiveState = 0;
                            return;
                        }

                        A_0 = ipm80dl.h(A_0, 1, A_0.Length - 1);
                    }

                    // A chunk without a line end means the next chunk continues the same line, so
                    // the dot check is skipped for it.
                    atLineStart = A_1;
                    try
                    {
                        a(A_0, A_1 ? ipm80h4.k : ipm80h4.b);
                    }
                    catch (ipm80o ex)
                    {
                        error = ex;
                        d(error);
                        g(error);
                    }

                    // lineCount rises before the check, so with maxLines 2 the first two complete
                    // lines are stored and the third is not, though it is still forwarded and
                    // counted in bytesReceived.
                    if (A_1)
                        lineCount++;
                    if ((articleText != null) && ((maxLines == 0) || (lineCount <= maxLines)))
                    {
                        articleText.e(A_0);
                        if (A_1)
                            articleText.d(ipm80h4.k);
                    }

                    // A 10-byte complete line adds 12, and a partial chunk adds only its own
                    // length.
                    bytesReceived += A_0.Length + (A_1 ? 2 : 0);
                    a(1, bytesReceived, A_0, A_1);
                    break;
                default:
                    // Chunks build up in lineBuffer; an empty line or a lone dot ends the list.
                    // Each complete line is parsed according to the state, and an ipm80o from
                    // parsing goes to g while the next line is still read.
                    lineBuffer.e(A_0);
                    if ((lineBuffer.a() == 0) || ((lineBuffer.a() == 1) && (lineBuffer.d()[0] == 46)))
                    {
                        receiveState = 0;
                    }
                    else if (A_1)
                    {
                        try
                        {
                            switch (receiveState)
                            {
                                case 4:
                                    // group
                                    ParseGroupLine(lineBuffer.f());
                                    break;
                                case 5:
                                    // overview
                                    ParseOverviewLine(lineBuffer.f());
                                    break;
                                case 6:
                                    ParseSearchLine(lineBuffer.f());
                                    break;
                            }
                        }
                        catch (ipm80o ex)
                        {
                            g(ex);
                        }

                        lineBuffer.c();
                    }

                    break;
            }
        }

        public override void ci(int A_0)
        {
            if (owner != null)
            {
                owner.a(A_0);
            }
        }

        public override void ck(int A_0)
        {
            if (owner != null)
            {
                owner.b(A_0);
            }
        }

        /// <summary>
        /// Passes progress to owner: the stream index, the running byte count, base.m[A_0].a(A_1),
        /// the chunk and the line-end flag.
        /// </summary>
        public void a(int A_0, int A_1, byte[] A_2, bool A_3)
        {
            if (owner != null)
            {
                owner.a(A_0, A_1, base.m[A_0].a(A_1), A_2, A_3);
            }
        }

        public override void cj(int A_0, long A_1, byte[] A_2)
        {
            if (owner != null)
            {
                owner.a(A_0, A_1, base.m[A_0].a(A_1), A_2, false);
            }
        }

        public override void dv(int A_0, String A_1)
        {
            if (owner != null)
            {
                owner.c(A_0, A_1);
            }
        }

        /// <summary>
        /// A continuation line (empty name) is appended to the last stored entry while the count is
        /// at most headerLimit. A new header is stored only while the count is below it, so with
        /// headerLimit 2 a third header is dropped but continuations of the second still attach.
        /// owner receives every header.
        /// </summary>
        public virtual void a(String A_0, String A_1)
        {
            if (((A_0.Length == 0) && (headerLimit != 0)) && ((headerLimit == -1) || (headerList.a() <= headerLimit)))
            {
                ((ipm80dz) (headerList.c())).d(A_1);
            }
            else if ((headerLimit == -1) || (headerList.a() < headerLimit))
            {
                headerList.a(new ipm80dz(A_0, A_1));
            }

            if (owner != null)
            {
                owner.a(A_0, A_1);
            }
        }

        /// <summary>
        /// Stores the group only below groupInfoLimit (-1 unlimited, 0 none), but owner is told of
        /// every group; the overview method below follows the same rule with articleInfoLimit.
        /// </summary>
        public virtual void a(String A_0, int A_1, int A_2, bool A_3)
        {
            ipm80iv group;
            if ((groupInfoLimit == -1) || (groupList.a() < groupInfoLimit))
            {
                group = new ipm80iv(A_0, A_1, A_2, A_3);
                groupList.a(group);
            }

            if (owner != null)
            {
                owner.a(A_0, A_1, A_2, A_3);
            }
        }

        public virtual void a(int A_0, String A_1, String A_2, String A_3, String A_4, String A_5, int A_6, int A_7, String A_8)
        {
            ipm80bg overview;
            if ((articleInfoLimit == -1) || (overviewList.a() < articleInfoLimit))
            {
                overview = new ipm80bg(A_0, A_1, A_2, A_3, A_4, A_5, A_6, A_7, A_8);
                overviewList.a(overview);
            }

            if (owner != null)
            {
                owner.a(A_0, A_1, A_2, A_3, A_4, A_5, A_6, A_7, A_8);
            }
        }

        /// <summary>
        /// Search matches are only forwarded to owner and never stored.
        /// </summary>
        public virtual void a(int A_0, String A_1)
        {
            if (owner != null)
            {
                owner.a(A_0, A_1);
            }
        }

        /// <summary>
        /// Log and status lines go to owner.b with their kind code; with no owner they are
        /// discarded.
        /// </summary>
        public override void ch(int A_0, String A_1)
        {
            if (owner != null)
            {
                owner.b(A_0, A_1);
            }
        }
    }
}
