/*
 * Runs an IMAP client session on top of ipm80a7, with one integer action code per protocol
 * operation. The public methods store their arguments in fields and call b(int), which leads to
 * RunAction. RunAction takes the lock on w and refuses to start while another action is running,
 * except that a new request during IDLE sends DONE instead. It runs action 2 (connect and log in)
 * first whenever cv() is false, then builds the command and hands it to SendCommand. SendCommand
 * writes a tagged line, reads reply lines through az(), and sends each untagged reply to a Parse
 * method chosen by currentAction and responseMode. The Parse methods fill the message and mailbox
 * fields and lists and raise events on the owner when it is an ipm80fb.
 */
using System;

namespace nsoftware.core
{
    /// <summary>
    /// Keeps all session and last-result state in fields; currentAction is nonzero only while
    /// RunAction is executing, and the finally block of RunAction always sets it back to 0.
    /// </summary>
    internal class ipm80eo : ipm80a7
    {
        private string aclIdentifier = "";
        private string aclRights = "";
        /// <summary>
        /// Action code now running: 0 when idle, 52 during IDLE. SendCommand uses it to pick a
        /// response parser and RunAction uses it for the busy check.
        /// </summary>
        private int currentAction = 0;
        /// <summary>
        /// Changes how SendCommand treats untagged lines. With 29 (set for the fetches after a
        /// search) action 9 parses FETCH replies instead of keeping the search line. With 30 (set
        /// by SortMessages) SORT replies rewrite messageSet.
        /// </summary>
        private int responseMode = 0;
        private string customCommand = "";
        /// <summary>
        /// Mailbox name or pattern used by SELECT, EXAMINE, CREATE, DELETE, RENAME, LIST, LSUB,
        /// SUBSCRIBE, COPY, APPEND and the ACL commands.
        /// </summary>
        private string mailbox = "Inbox";
        private string mailboxFlags = "";
        private string messageContentParams = "";
        private string messageTransferEncoding = "";
        private string messageContentType = "";
        private int messageCount = 0;
        private string messageDate = "";
        private string messageDeliveryTime = "";
        private string messageFlags = "";
        private string messageFrom = "";
        /// <summary>
        /// Maximum number of header entries kept in messageHeaders; -1 means no limit. The header
        /// event in b(string, string) still fires for headers that are not stored.
        /// </summary>
        private int headerLimit = -1;
        private nsoftware.core.j2cs.ipm80i messageHeaders = new nsoftware.core.j2cs.ipm80i();
        private string messageId = "";
        private string messageInReplyTo = "";
        private string messageNetId = "";
        private string messageReplyTo = "";
        private string messageSender = "";
        /// <summary>
        /// Sequence numbers or UIDs that most message actions send. CheckMessageSet rejects an
        /// empty value, and SortMessages may replace it with the server's sorted order.
        /// </summary>
        private string messageSet = "";
        private int messageSize = 0;
        /// <summary>
        /// 64-bit copy of the size that is set together with messageSize, so sizes that do not fit
        /// in an int are still available through the MessageSizeLong setting.
        /// </summary>
        private long messageSizeLong = 0L;
        private string messageSubject = "";
        private string messageText = "";
        private string newName = "";
        private string partId = "";
        private string password = "";
        private int recentMessageCount = 0;
        private string mimePartHeaders = "";
        private string searchCriteria = "";
        private string sortCriteria = "";
        /// <summary>
        /// Fetch items sent for each ID after a search and by action 19 unless alwaysReturnUids
        /// replaces them with a fixed list.
        /// </summary>
        private string fetchOption = "FULL";
        private bool idleEnabled = false;
        private bool useUids = false;
        private bool peekMode = false;
        private string user = "";
        /// <summary>
        /// Raw untagged SEARCH or SORT line from the last search; RunSimpleSearch and action 9 read
        /// the IDs from it.
        /// </summary>
        private string searchResponse = null;
        /// <summary>
        /// Set only after SELECT or EXAMINE returns OK and cleared when a new connection is made;
        /// bg() relies on it to refuse message actions before a mailbox is open.
        /// </summary>
        private bool mailboxSelected = false;
        /// <summary>
        /// Start and end offsets for ranged text fetches; RunAction turns them into an IMAP partial
        /// range (start - 1, then end - start + 1 octets). Both at 0 means the whole item is
        /// fetched.
        /// </summary>
        private int startByte = 0;
        private int endByte = 0;
        private bool ignoreEmptyHeaderFields = false;
        private bool autoDecodeParts = false;
        private bool autoDecodeHeaders = true;
        private bool alwaysReturnUids = false;
        /// <summary>
        /// UIDVALIDITY value taken from the bracketed OK response to SELECT; action 4 clears it
        /// before selecting.
        /// </summary>
        private string uidValidity = ipm80h4.km;
        /// <summary>
        /// When true, a search only reports the matching IDs and issues no FETCH. It holds the
        /// inverse of the FetchAfterSearch setting.
        /// </summary>
        private bool skipFetchAfterSearch = false;
        private bool streamMessageText = false;
        private string authorizationIdentity = "";
        private string partTransferEncoding = ipm80h4.km;
        private string partCharset = ipm80h4.km;
        /// <summary>
        /// Number used for the tag of the last command. SendCommand increments it before building
        /// each line, and SendAuthResponse checks replies against the same value.
        /// </summary>
        private int commandCounter = 0;
        /// <summary>
        /// Owner cast to ipm80fb. It is null when the owner is some other type, and every event
        /// helper checks for null before calling it.
        /// </summary>
        private ipm80fb events = null;
        /// <summary>
        /// The three list limits work alike: -1 stores every entry, 0 stores none, and a positive
        /// value stops adding once the list reaches that count. Events are raised in every case.
        /// </summary>
        private int messagePartLimit = -1;
        private int messageInfoLimit = -1;
        private int mailboxLimit = -1;
        /// <summary>
        /// Recipients from the last parsed envelope. ParseMessageInfo replaces the list object
        /// rather than clearing it, so a list obtained earlier through av() keeps its old contents.
        /// </summary>
        private nsoftware.core.j2cs.ipm80i messageRecipients = new nsoftware.core.j2cs.ipm80i();
        private nsoftware.core.j2cs.ipm80i messageParts = new nsoftware.core.j2cs.ipm80i();
        private nsoftware.core.j2cs.ipm80i messageInfos = new nsoftware.core.j2cs.ipm80i();
        private nsoftware.core.j2cs.ipm80i mailboxList = new nsoftware.core.j2cs.ipm80i();

        /// <summary>
        /// Takes the owner as the event sink when it is an ipm80fb. Sets 20000 through s(int) and
        /// port 143, the standard IMAP port, through the same setter e(int) uses. An ipm80o thrown
        /// by either setter is ignored so that construction always completes.
        /// </summary>
        public ipm80eo(object owner, object context)
            : base(owner, context)
        {
            if (owner is ipm80fb) {
                events = (ipm80fb) owner;
            }
            e(ipm80h4.k);
            try {
                s(20000);
                u(143);
            } catch (ipm80o) {
            }
            // Stores 143 in base.n directly as well, so this value is set even when the setters
            // above threw.
            base.n = 143;
        }

        /// <summary>
        /// Rebinding the owner also rebinds the event sink, so events go to the new owner. A
        /// non-ipm80fb owner leaves the previous sink in place.
        /// </summary>
        public override void cc(object owner)
        {
            if (owner is ipm80fb) {
                events = (ipm80fb) owner;
            }
            base.cc(owner);
        }

        /// <summary>
        /// The value 6 additionally sets nn before the base class handles the value.
        /// </summary>
        public override void b8(int value)
        {
            if (value == 6) {
                nn = true;
            }
            base.b8(value);
        }

        /// <summary>
        /// After the base handles the mode, s.b receives null for mode 0 and ipm80dl.aae for mode
        /// 1; other modes leave s untouched.
        /// </summary>
        public override void aw(int mode)
        {
            base.aw(mode);
            if (mode == 0) {
                ((ipm80h4) this).s.b((string) null);
            } else if (mode == 1) {
                ((ipm80h4) this).s.b(ipm80dl.aae);
            }
        }

        /// <summary>
        /// Named configuration get/set. When setting.b() is true the current value is returned as
        /// text; otherwise the new value is parsed with c(), g(), h() or e() and stored, and
        /// ipm80h4.km is returned. Names not listed here go to the base class.
        /// </summary>
        protected internal override string dk(ipm80f4 setting)
        {
            if (setting.a("AlwaysReturnUIDs")) {
                if (setting.b()) {
                    // Concatenation turns the bool into text, so reads return "True" or "False".
                    return ipm80h4.km + alwaysReturnUids;
                }
                alwaysReturnUids = setting.h();
            } else if (setting.a("PrivateSimpleSearch")) {
                if (setting.b()) {
                    // A read-only setting: reading it runs a search with the current
                    // searchCriteria and returns the matching IDs. Writing it has no effect.
                    return RunSimpleSearch();
                }
            } else if (setting.a("FetchOption")) {
                if (setting.b()) {
                    return fetchOption;
                }
                fetchOption = setting.c();
            } else if (setting.a("EnableIMAPIDLE")) {
                if (setting.b()) {
                    return "" + idleEnabled;
                }
                idleEnabled = setting.h();
            } else if (setting.a("MessagePartLimit")) {
                if (setting.b()) {
                    return ipm80h4.km + messagePartLimit;
                }
                messagePartLimit = setting.g();
            } else if (setting.a("MessageInfoLimit")) {
                if (setting.b()) {
                    return ipm80h4.km + messageInfoLimit;
                }
                messageInfoLimit = setting.g();
            } else if (setting.a("MailboxLimit")) {
                if (setting.b()) {
                    return ipm80h4.km + mailboxLimit;
                }
                mailboxLimit = setting.g();
            } else if (setting.a("HeaderLimit")) {
                if (setting.b()) {
                    return ipm80h4.km + headerLimit;
                }
                headerLimit = setting.g();
            } else if (setting.a("IgnoreEmptyHeaderFields")) {
                if (setting.b()) {
                    return ipm80h4.km + ignoreEmptyHeaderFields;
                }
                ignoreEmptyHeaderFields = setting.h();
            } else if (setting.a("AuthorizationIdentity")) {
                if (setting.b()) {
                    return ipm80h4.km + authorizationIdentity;
                }
                authorizationIdentity = setting.c();
            } else if (setting.a("AutoDecodeHeaders")) {
                if (setting.b()) {
                    // Goes through the ai()/a(bool) accessors, so the setting and the public
                    // property share autoDecodeHeaders.
                    return ipm80h4.km + ai();
                }
                a(setting.h());
            } else if (setting.a("FetchAfterSearch")) {
                if (setting.b()) {
                    // Stored inverted, so reading FetchAfterSearch returns the negation of
                    // skipFetchAfterSearch.
                    return ipm80h4.km + !skipFetchAfterSearch;
                }
                skipFetchAfterSearch = !setting.h();
            } else if (setting.a("StreamMessageText")) {
                if (setting.b()) {
                    return ipm80h4.km + streamMessageText;
                }
                streamMessageText = setting.h();
            } else if (setting.a("MessageSizeLong")) {
                if (setting.b()) {
                    return ipm80h4.km + messageSizeLong;
                }
                messageSizeLong = setting.e();
            } else if (setting.a("FetchMessageMIMEPartHeaders")) {
                // Reading returns ipm80h4.km. Writing runs action 51 with the supplied text as the
                // part ID and returns the MIME headers that action collected.
                if (setting.b()) {
                    return ipm80h4.km;
                }
                RunAction(51, setting.f());
                return mimePartHeaders;
            } else {
                return base.dk(setting);
            }
            return ipm80h4.km;
        }

        /// <summary>
        /// Action 10: APPEND the current messageHeaders and messageText to mailbox, with
        /// messageFlags when they are set.
        /// </summary>
        public void ab()
        {
            b(10);
        }

        public void bu()
        {
            b(12);
        }

        public void bk()
        {
            b(14);
        }

        /// <summary>
        /// Action 2: connects when cv() is false, then authenticates with the mechanism chosen by
        /// base.k.
        /// </summary>
        public void b3()
        {
            b(2);
        }

        public void a0()
        {
            b(11);
        }

        public void bo()
        {
            b(6);
        }

        public void z()
        {
            b(7);
        }

        /// <summary>
        /// Action 27: marks every message in messageSet with the \Deleted flag without expunging.
        /// </summary>
        public void at()
        {
            b(27);
        }

        /// <summary>
        /// Action 32 sends DELETEACL for mailbox and the given identifier.
        /// </summary>
        public void n(string identifier)
        {
            aclIdentifier = identifier;
            b(32);
        }

        public void a9()
        {
            b(31);
        }

        /// <summary>
        /// Action 33 sends SETACL with the identifier and rights joined by one space into a single
        /// argument.
        /// </summary>
        public void c(string identifier, string rights)
        {
            aclIdentifier = identifier;
            aclRights = rights;
            b(33);
        }

        /// <summary>
        /// Searches without fetching. skipFetchAfterSearch is forced to true so action 9 only
        /// records IDs and fills searchResponse. The finally block sets it back to false even if
        /// the search throws.
        /// </summary>
        private string RunSimpleSearch()
        {
            skipFetchAfterSearch = true;
            try {
                m(searchCriteria);
                // searchResponse starts with '*' and the command word. Skipping past the first two
                // spaces leaves the ID list; with '* SEARCH 4 7' the second space is at index 8,
                // so ipm80dl.a receives position 9.
                int position = searchResponse.IndexOf(" ");
                // A reply with no IDs has at most one space, and the method then returns
                // ipm80h4.km.
                if (position == -1) return ipm80h4.km;
                position = searchResponse.IndexOf(" ", position + 1);
                if (position == -1) return ipm80h4.km;
                return ipm80dl.a(searchResponse, position + 1);
            } finally {
                skipFetchAfterSearch = false;
            }
        }

        public void p()
        {
            b(3);
        }

        public void bt()
        {
            b(5);
        }

        public void ao()
        {
            b(13);
        }

        public void m()
        {
            b(20);
        }

        public void an()
        {
            b(19);
        }

        /// <summary>
        /// Stores partId and fetches that body part with action 22. With autoDecodeParts, action 50
        /// runs first to read the part's MIME headers into partTransferEncoding and partCharset,
        /// which ParseMessageText then uses to decode.
        /// </summary>
        public void o(string part)
        {
            s(part);
            if (autoDecodeParts) {
                // Both are cleared before action 50, so values from an earlier part cannot apply
                // to this one when its headers lack them.
                partTransferEncoding = ipm80h4.km;
                partCharset = ipm80h4.km;
                b(50);
            }
            b(22);
        }

        public void bb()
        {
            b(21);
        }

        public void l()
        {
            b(15);
        }

        public void bz()
        {
            b(16);
        }

        public string v(string text)
        {
            return ipm80cg.a(text);
        }

        public void bn()
        {
            b(26);
        }

        public void b1()
        {
            b(1);
        }

        public void y(string name)
        {
            newName = name;
            b(8);
        }

        public void bv()
        {
            b(23);
        }

        /// <summary>
        /// A null criteria becomes ipm80h4.km before action 9 runs. Action 9 uses searchCriteria as
        /// is for SEARCH and uses ALL when SORT is sent with empty criteria.
        /// </summary>
        public void m(string criteria)
        {
            searchCriteria = criteria != null ? criteria : ipm80h4.km;
            b(9);
        }

        public void bq()
        {
            b(4);
        }

        /// <summary>
        /// Action 24 adds these flags to messageSet; FormatFlags adds the parentheses when missing.
        /// </summary>
        public void q(string flags)
        {
            messageFlags = flags;
            b(24);
        }

        public void @as()
        {
            b(17);
        }

        public void au()
        {
            b(25);
        }

        public void ah()
        {
            b(18);
        }

        /// <summary>
        /// Passes the stream to c(). If base.i is then set, base.g is cleared, so StreamMessageText
        /// does not replace the stream with a file opened from base.g.
        /// </summary>
        public void a(nsoftware.core.j2cs.ipm80g stream)
        {
            c(stream);
            if (base.i != null) base.g = ipm80h4.km;
        }

        public bool by()
        {
            return peekMode;
        }

        public void d(bool value)
        {
            peekMode = value;
        }

        public void d(int value)
        {
            startByte = value;
        }

        public int b0()
        {
            return startByte;
        }

        public void c(int value)
        {
            endByte = value;
        }

        public int b2()
        {
            return endByte;
        }

        /// <summary>
        /// Sends a raw command with action 28. When EnableIMAPIDLE is on and ipm80dl.c matches the
        /// text with IDLE, action 52 runs instead; that path saves and restores state around the
        /// wait, and a later action ends it with DONE.
        /// </summary>
        public void t(string command)
        {
            customCommand = command != null ? command : ipm80h4.km;
            if (idleEnabled && ipm80dl.c(command, "IDLE")) {
                b(52);
            } else {
                b(28);
            }
        }

        public string s()
        {
            return mailbox;
        }

        public void z(string value)
        {
            mailbox = value != null ? value : ipm80h4.km;
        }

        public string bs()
        {
            return mailboxFlags;
        }

        public nsoftware.core.j2cs.ipm80i av()
        {
            return messageRecipients;
        }

        public nsoftware.core.j2cs.ipm80i bf()
        {
            return messageInfos;
        }

        public int ax()
        {
            return messageInfos.a();
        }

        public nsoftware.core.j2cs.ipm80i br()
        {
            return messageParts;
        }

        public int n()
        {
            return messageParts.a();
        }

        public nsoftware.core.j2cs.ipm80i ag()
        {
            return mailboxList;
        }

        public int bj()
        {
            return mailboxList.a();
        }

        public int u()
        {
            return c4();
        }

        public void e(int port)
        {
            u(port);
        }

        public string x()
        {
            return c2();
        }

        public void aa(string host)
        {
            al(host);
        }

        public string a1()
        {
            return messageContentParams;
        }

        public string bd()
        {
            return messageContentType;
        }

        public int bm()
        {
            return messageCount;
        }

        public string w()
        {
            return messageDate;
        }

        public string bh()
        {
            return messageDeliveryTime;
        }

        public string y()
        {
            return messageFlags;
        }

        public void p(string value)
        {
            messageFlags = value != null ? value : ipm80h4.km;
        }

        public string a7()
        {
            return messageFrom;
        }

        public nsoftware.core.j2cs.ipm80i bl()
        {
            return messageHeaders;
        }

        /// <summary>
        /// Header block without folding, one 'Name: value' line per entry, each ending in CRLF.
        /// </summary>
        public string t()
        {
            return e(false);
        }

        /// <summary>
        /// Hands the text to ipm80a.b, which fills messageHeaders; existing entries are not cleared
        /// here.
        /// </summary>
        public void l(string headers)
        {
            ipm80a.b(messageHeaders, headers);
        }

        public string aa()
        {
            return messageId;
        }

        public string q()
        {
            return messageInReplyTo;
        }

        public string bx()
        {
            return messageNetId;
        }

        public string ac()
        {
            return messageReplyTo;
        }

        public string al()
        {
            return messageSender;
        }

        public string r()
        {
            return messageSet;
        }

        public void r(string value)
        {
            messageSet = value != null ? value : ipm80h4.km;
        }

        public int ap()
        {
            return messageSize;
        }

        public string aj()
        {
            return messageSubject;
        }

        public string am()
        {
            return messageText;
        }

        public void w(string value)
        {
            messageText = value != null ? value : ipm80h4.km;
        }

        public void b(bool value)
        {
            autoDecodeParts = value;
        }

        public bool ak()
        {
            return autoDecodeParts;
        }

        public void a(bool value)
        {
            autoDecodeHeaders = value;
        }

        public bool ai()
        {
            return autoDecodeHeaders;
        }

        public void s(string value)
        {
            partId = value != null ? value : ipm80h4.km;
        }

        public string aq()
        {
            return password;
        }

        public void u(string value)
        {
            password = value != null ? value : ipm80h4.km;
        }

        public int aw()
        {
            return recentMessageCount;
        }

        public string ar()
        {
            return sortCriteria;
        }

        /// <summary>
        /// Strips wrapping parentheses from sort criteria: while the value starts with '(',
        /// ipm80dl.a receives index 1 and an end index that excludes a trailing ')'. SortMessages
        /// and action 9 add one pair back when they build the SORT command.
        /// </summary>
        public void x(string value)
        {
            if (value == null) {
                value = "";
            }
            while (value.StartsWith("(")) {
                int end = value.Length;
                if (value[end - 1] == ')') {
                    end--;
                }
                value = ipm80dl.a(value, 1, end);
            }
            sortCriteria = value;
        }

        public bool af()
        {
            return useUids;
        }

        public string bw()
        {
            return uidValidity;
        }

        public void c(bool value)
        {
            useUids = value;
        }

        public string a4()
        {
            return user;
        }

        /// <summary>
        /// User names that contain a space after the first character are wrapped in double quotes,
        /// adding only the quote that is missing. For example, my user becomes "my user", so LOGIN
        /// receives it as one argument.
        /// </summary>
        public void ab(string value)
        {
            if (value.IndexOf(' ') > 0) {
                if (!value.StartsWith("\"")) value = "\"" + value;
                if (!value.EndsWith("\"")) value += "\"";
            }
            user = value != null ? value : ipm80h4.km;
        }

        protected internal override string ax(byte[] buffer, int offset, int count)
        {
            return ((ipm80h4) this).s.a(buffer, offset, count);
        }

        protected internal override int ay()
        {
            return 0;
        }

        /// <summary>
        /// Reads one complete server response into og. An IMAP line ending in {n} announces a
        /// literal of n octets. The announced data is read in chunks and appended, then the loop
        /// reads the rest of the response, which may announce another literal. The parts are joined
        /// with ipm80h4.ko.
        /// </summary>
        internal override void az()
        {
            nsoftware.core.j2cs.ipm80k response = new nsoftware.core.j2cs.ipm80k();
            while (true) {
                base.az();
                response.a(og);
                // A line that does not end in '}' has no literal, and it completes the response.
                if (!og.EndsWith("}")) {
                    break;
                }
                // The length lies between the last '{' and the closing '}'; for '* 3 FETCH
                // (RFC822.TEXT {120}' int.Parse receives 120.
                int lengthStart = og.LastIndexOf("{") + 1;
                int literalLength = int.Parse(ipm80dl.a(og, lengthStart, og.Length - 1));
                response.a(ipm80h4.ko);
                // Records the expected literal size for direction 1 before reading. ci(1) and
                // ck(1) bracket the transfer with the owner's begin and end events.
                base.m[1].tq = literalLength;
                if (literalLength > 0) {
                    ci(1);
                    e(ipm80h4.b);
                    lock (((ipm80h4) this).w) {
                        int received = 0;
                        while (received < literalLength) {
                            int remaining = literalLength - received;
                            nk.b(remaining);
                            p(true);
                            dl();
                            if (of.a() > 0) {
                                // Each chunk is capped at what remains of the literal. A literal
                                // of 120 with 80 available takes 80 and then 40, and text after
                                // the literal stays for the next line read.
                                int count = Math.Min(remaining, of.a());
                                received += count;
                                string chunk = of.c(0, count);
                                of.a(0, count);
                                // Reports cumulative progress (received so far) and the chunk to
                                // the transfer event.
                                a(1, received, chunk);
                                response.a(chunk);
                            }
                        }
                        p(false);
                    }
                    ck(1);
                    nk.b(0);
                    e(ipm80h4.k);
                }
            }
            // og now holds the response line, each literal and every continuation line, in the
            // order they arrived.
            og = response.a();
        }

        /// <summary>
        /// Non-numeric or overflowing text yields 0 instead of an exception, so a malformed count
        /// or size does not abort parsing.
        /// </summary>
        internal static int k(string value)
        {
            try {
                return int.Parse(value);
            } catch (Exception) {
                return 0;
            }
        }

        internal static long j(string value)
        {
            try {
                return long.Parse(value);
            } catch (Exception) {
                return 0L;
            }
        }

        /// <summary>
        /// Walks the body parameter list as name/value pairs and returns the value of the first
        /// NAME entry after DecodeHeaderValue. It returns an empty string when no such pair exists;
        /// ParseBodyPart uses the result as the part's file name.
        /// </summary>
        private string GetNameParameter(string parameters)
        {
            ipm80b2 parser = new ipm80b2(parameters);
            while (parser.b()) {
                string name = parser.a();
                string value = parser.a();
                if (ipm80dl.c(name, "NAME")) {
                    return DecodeHeaderValue(value);
                }
            }
            return "";
        }

        /// <summary>
        /// Handles untagged SELECT/EXAMINE/NOOP/IDLE replies. The second value read is compared
        /// with FLAGS and OK, and the third with EXISTS and RECENT. For example, '* 23 EXISTS' sets
        /// messageCount to 23 and '* 2 RECENT' sets recentMessageCount to 2.
        /// </summary>
        private void ParseSelectResponse()
        {
            ipm80b2 parser = new ipm80b2(og);
            parser.a();
            string first = parser.a();
            string second = parser.a();
            if (ipm80dl.c(first, "FLAGS")) {
                mailboxFlags = second;
            } else if (ipm80dl.c(second, "EXISTS")) {
                messageCount = k(first);
            } else if (ipm80dl.c(second, "RECENT")) {
                recentMessageCount = k(first);
            } else if (ipm80dl.c(first, "OK")) {
                // The search runs on a lowercased copy so UIDVALIDITY matches in any case. In '*
                // OK [UIDVALIDITY 42] ok' the text between the keyword and ']' trims to 42. If the
                // keyword or the bracket is missing, uidValidity is left unchanged.
                int start = og.ToLower().IndexOf("uidvalidity");
                if (start == -1) return;
                start += "uidvalidity".Length;
                int end = og.IndexOf("]", start);
                if (end == -1) return;
                uidValidity = ipm80dl.a(og, start, end).Trim();
            }
        }

        /// <summary>
        /// LIST/LSUB replies look like '* LIST (flags) "delimiter" name'. The flags, delimiter and
        /// name are passed to d(), which stores them subject to mailboxLimit and raises the mailbox
        /// event.
        /// </summary>
        private void ParseListResponse()
        {
            // EXISTS/RECENT updates can arrive during a LIST; they update the counts and are not
            // taken for mailbox entries.
            if (ParseMailboxSizeUpdate()) return;
            ipm80b2 parser = new ipm80b2(og);
            parser.a();
            parser.a();
            string flags = parser.a();
            string delimiter = parser.a();
            string name = parser.a();
            d(name, delimiter, flags);
        }

        /// <summary>
        /// An IMAP address structure is (name route mailbox host). The route is skipped and the
        /// email is mailbox + '@' + host. The recipient type starts at 0, and ParseEnvelope sets it
        /// per list.
        /// </summary>
        private ipm80er ParseAddress(string address)
        {
            ipm80b2 parser = new ipm80b2(address, true);
            string rawName = parser.a();
            string name = DecodeHeaderValue(rawName);
            parser.a();
            string email = parser.a() + "@" + parser.a();
            return new ipm80er(name, email, "", 0);
        }

        /// <summary>
        /// Turns an envelope address list into one string joined with ', ' from each entry's b()
        /// text. NIL or () yields an empty string.
        /// </summary>
        private string FormatAddressList(string list)
        {
            if (ipm80dl.c(list, "NIL") || list.Equals("()")) {
                return "";
            }
            ipm80b2 parser = new ipm80b2(list, true);
            string address = parser.a(false);
            nsoftware.core.j2cs.ipm80k builder = new nsoftware.core.j2cs.ipm80k(ParseAddress(address).b());
            while ((address = parser.a(false)).Length > 0) {
                builder.a(", ").a(ParseAddress(address).b());
            }
            return builder.a();
        }

        /// <summary>
        /// Same walk as FormatAddressList but keeps the ipm80er objects; an empty list is returned
        /// for NIL or ().
        /// </summary>
        private nsoftware.core.j2cs.ipm80i ParseAddressList(string list)
        {
            nsoftware.core.j2cs.ipm80i addresses = new nsoftware.core.j2cs.ipm80i();
            if (ipm80dl.c(list, "NIL") || list.Equals("()")) {
                return addresses;
            }
            ipm80b2 parser = new ipm80b2(list, true);
            string address = parser.a(false);
            addresses.a((object) ParseAddress(address));
            while ((address = parser.a(false)).Length > 0) {
                addresses.a((object) ParseAddress(address));
            }
            return addresses;
        }

        /// <summary>
        /// Reads the IMAP envelope fields in their fixed order: date, subject, from, sender,
        /// reply-to, to, cc, bcc, in-reply-to and message-id. NIL strings become empty. Recipients
        /// are appended to messageRecipients, which is not cleared here.
        /// </summary>
        private void ParseEnvelope(string envelope)
        {
            ipm80b2 parser = new ipm80b2(envelope, true);
            messageDate = parser.a();
            if (messageDate.Equals("NIL")) {
                messageDate = "";
            }
            messageSubject = DecodeHeaderValue(parser.a());
            messageFrom = FormatAddressList(parser.a(false));
            messageSender = FormatAddressList(parser.a(false));
            messageReplyTo = FormatAddressList(parser.a(false));
            // The to, cc and bcc lists are tagged with types 0, 1 and 2 before they are added, so
            // one list can hold all three.
            nsoftware.core.j2cs.ipm80i toList = ParseAddressList(parser.a(false));
            for (int index = 0; index < toList.a(); index++) {
                ipm80er recipient = (ipm80er) toList.b(index);
                recipient.a(0);
                messageRecipients.Add((object) recipient);
            }
            nsoftware.core.j2cs.ipm80i ccList = ParseAddressList(parser.a(false));
            for (int index = 0; index < ccList.a(); index++) {
                ipm80er recipient = (ipm80er) ccList.b(index);
                recipient.a(1);
                messageRecipients.Add((object) recipient);
            }
            nsoftware.core.j2cs.ipm80i bccList = ParseAddressList(parser.a(false));
            for (int index = 0; index < bccList.a(); index++) {
                ipm80er recipient = (ipm80er) bccList.b(index);
                recipient.a(2);
                messageRecipients.Add((object) recipient);
            }
            messageInReplyTo = parser.a();
            if (messageInReplyTo.Equals("NIL")) {
                messageInReplyTo = "";
            }
            // The envelope's message-id goes to messageNetId; messageId keeps the sequence number
            // or UID from the FETCH reply.
            messageNetId = parser.a();
            if (messageNetId.Equals("NIL")) {
                messageNetId = "";
            }
        }

        /// <summary>
        /// Returns true after storing the count when the third value read is EXISTS or RECENT, for
        /// example '* 5 EXISTS'. Callers then skip their own parsing, because these updates can
        /// arrive in the middle of any command.
        /// </summary>
        private bool ParseMailboxSizeUpdate()
        {
            ipm80b2 parser = new ipm80b2(og);
            parser.a();
            string count = parser.a();
            string keyword = parser.a();
            if (ipm80dl.c(keyword, "EXISTS")) {
                messageCount = k(count);
                return true;
            }
            if (ipm80dl.c(keyword, "RECENT")) {
                recentMessageCount = k(count);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Rebuilds messageParts from BODY/BODYSTRUCTURE. A leading parenthesized item means
        /// multipart: each top-level part is numbered 1, 2, 3 and so on, and the subtype is read
        /// from parser.c(). Otherwise the message is single-part and only the message-level type,
        /// parameters, encoding and size are set.
        /// </summary>
        private void ParseBodyStructure(string structure)
        {
            ipm80b2 parser = new ipm80b2(structure, true);
            messageParts.Clear();
            string part = parser.a(false);
            // ri is '('. A nested list in place of a type string marks the start of the
            // multipart's child parts.
            if (part.StartsWith(ri)) {
                nsoftware.core.j2cs.ipm80k subtypeBuilder = new nsoftware.core.j2cs.ipm80k();
                ipm80b2.a(parser.c(), 0, subtypeBuilder);
                string subtype = subtypeBuilder.a();
                messageContentType = "multipart/" + subtype;
                int index = 1;
                while (part.StartsWith(ri)) {
                    ParseBodyPart(part, "" + index++, subtype);
                    part = parser.a(false);
                }
            } else {
                // Single-part layout is type, subtype, parameters, id, description, encoding,
                // size. The two skipped reads are the id and the description.
                messageContentType = part + "/" + parser.a();
                messageContentParams = parser.a();
                parser.a();
                parser.a();
                messageTransferEncoding = parser.a();
                part = parser.a();
                messageSize = k(part);
                messageSizeLong = j(part);
            }
        }

        /// <summary>
        /// Adds one part to messageParts, recursing into nested multiparts. Child numbers are the
        /// parent number, a dot and a 1-based index. Part 2 containing two parts yields 2.1 and
        /// 2.2, and with an empty parent number no dot is added.
        /// </summary>
        private void ParseBodyPart(string part, string partNumber, string parentSubtype)
        {
            ipm80b2 parser = new ipm80b2(part, true);
            string item = parser.a(false);
            if (item.StartsWith(ri)) {
                string subtype = parser.c();
                int index = 1;
                while (item.StartsWith(ri)) {
                    string prefix = partNumber.Length != 0 ? partNumber + "." : partNumber;
                    ParseBodyPart(item, prefix + index++, subtype);
                    item = parser.a(false);
                }
            } else {
                string contentType = item.ToLower() + '/' + parser.a().ToLower();
                string parameters = parser.a();
                parser.a();
                parser.a();
                string encoding = parser.a();
                int size = k(parser.a());
                // An attached message is listed itself, then its envelope is skipped and its inner
                // body structure is parsed. An empty inner body ends the walk here.
                if (ipm80dl.c(contentType, "message/rfc822")) {
                    a(partNumber, size, contentType, "", encoding, parameters, parentSubtype);
                    parser.a();
                    string nested = parser.a(false);
                    if (nested.Length == 0) {
                        return;
                    }
                    // A single-part inner body (second character not '(') is numbered parent +
                    // '.1'. A multipart inner body keeps the parent number so its children become
                    // parent.1, parent.2, and so on.
                    string nestedNumber = nested.Length > 1 && nested[1] != ri[0] ? partNumber + ".1" : partNumber;
                    ParseBodyPart(nested, nestedNumber, "");
                } else {
                    string innerParameters = "";
                    try {
                        // Strips the parameter list's outer parentheses before looking for NAME.
                        // If ipm80dl.a throws, the lookup runs on an empty string and the file
                        // name is empty.
                        innerParameters = ipm80dl.a(parameters, 1, parameters.Length - 1);
                    } catch (Exception) {
                    }
                    string fileName = GetNameParameter(innerParameters);
                    a(partNumber, size, contentType, fileName, encoding, parameters, parentSubtype);
                }
            }
        }

        /// <summary>
        /// FETCH replies look like '* id FETCH (items)'. The parenthesized item list is parsed as
        /// name/value pairs. Action 50 only reads part MIME headers from it; every other action
        /// builds a message info entry from it.
        /// </summary>
        private void ParseFetchResponse()
        {
            if (!ParseMailboxSizeUpdate()) {
                ipm80b2 parser = new ipm80b2(og);
                parser.a();
                string id = parser.a();
                parser.a();
                ipm80b2 items = new ipm80b2(parser.a(false), true);
                if (currentAction == 50) {
                    ParseMimeHeaders(items);
                } else {
                    ParseMessageInfo(id, items);
                }
            }
        }

        /// <summary>
        /// With autoDecodeParts on, reads the BODY[partId.MIME] item for that part. Its
        /// Content-Transfer-Encoding is stored in partTransferEncoding, and the charset parameter
        /// of its Content-Type in partCharset. Other items are read and ignored.
        /// </summary>
        private void ParseMimeHeaders(ipm80b2 items)
        {
            string name;
            while ((name = items.a()).Length > 0) {
                string value = items.a(false);
                if (autoDecodeParts && ipm80dl.c(name, "BODY[" + partId + ".MIME]")) {
                    ipm80a headers = new ipm80a(value);
                    for (int headerIndex = 0; headerIndex < headers.a(); headerIndex++) {
                        string headerName = headers.a(headerIndex);
                        if (ipm80dl.c(headerName, "Content-Transfer-Encoding")) {
                            partTransferEncoding = headers.b(headerIndex);
                        } else if (ipm80dl.c(headerName, "Content-Type")) {
                            nsoftware.core.j2cs.ipm80i parameters = ipm80fo.a(headers.b(headerIndex));
                            for (int paramIndex = 0; paramIndex < parameters.a(); paramIndex++) {
                                ipm80fo parameter = (ipm80fo) parameters.b(paramIndex);
                                if (parameter.c("charset")) {
                                    partCharset = parameter.a();
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps only the first item's value, trimmed, as mimePartHeaders for action 51. The
        /// FetchMessageMIMEPartHeaders setting returns this value; when no item is present it stays
        /// empty as RunAction set it.
        /// </summary>
        private void ParseMimePartHeaders()
        {
            ipm80b2 parser = new ipm80b2(og);
            parser.a();
            parser.a();
            parser.a();
            ipm80b2 items = new ipm80b2(parser.a(false), true);
            if (items.a().Length > 0) {
                string value = items.a(false);
                mimePartHeaders = value.Trim();
            }
        }

        /// <summary>
        /// Clears every per-message field first, so a value missing from this FETCH reply does not
        /// carry over from the previous message. The items then fill the fields, and the result is
        /// recorded through a(...) as one message info entry and event.
        /// </summary>
        private void ParseMessageInfo(string id, ipm80b2 items)
        {
            messageId = id;
            messageSubject = "";
            messageContentType = "";
            messageContentParams = "";
            messageInReplyTo = "";
            messageNetId = "";
            messageFlags = "";
            messageFrom = "";
            messageSender = "";
            messageReplyTo = "";
            messageDate = "";
            messageDeliveryTime = "";
            messageText = "";
            messageHeaders.Clear();
            messageSize = 0;
            messageRecipients = new nsoftware.core.j2cs.ipm80i();
            string name;
            while ((name = items.a()).Length > 0) {
                string value = items.a(false);
                // A UID item overrides the sequence number passed in, so results are keyed by UID
                // whenever the reply includes one.
                if (ipm80dl.c(name, "UID")) {
                    messageId = value;
                } else if (ipm80dl.c(name, "FLAGS")) {
                    messageFlags = value.Equals("NIL") ? ipm80h4.km : value;
                } else if (ipm80dl.c(name, "INTERNALDATE")) {
                    messageDeliveryTime = value.Equals("NIL") ? ipm80h4.km : value;
                } else if (ipm80dl.c(name, "RFC822.SIZE")) {
                    messageSize = k(value);
                    messageSizeLong = j(value);
                } else if (ipm80dl.c(name, "ENVELOPE")) {
                    ParseEnvelope(value);
                } else if (ipm80dl.c(name, "BODY") || ipm80dl.c(name, "BODYSTRUCTURE")) {
                    ParseBodyStructure(value);
                }
            }
            a(messageId, messageSubject, messageDate, messageFrom, messageFlags, messageSize);
        }

        /// <summary>
        /// Handles header fetches for action 20. The BODY[HEADER] or RFC822.HEADER value is split
        /// on CRLF, and each line goes to b(name, value), which stores it as a new header or
        /// appends it to the previous one.
        /// </summary>
        private void ParseHeaders()
        {
            if (ParseMailboxSizeUpdate()) return;
            messageHeaders.Clear();
            ipm80b2 parser = new ipm80b2(og);
            parser.a();
            parser.a();
            parser.a();
            parser = new ipm80b2(parser.a(false), true);
            string name;
            while ((name = parser.a().ToUpper()).Length > 0) {
                string value = parser.a(false);
                if (name.Equals("UID")) {
                    messageId = value;
                } else if (name.StartsWith("BODY") || name.StartsWith("RFC822")) {
                    string headerText = ipm80dl.h(value);
                    string[] lines = ipm80dl.d(headerText, "\r\n");
                    for (int lineIndex = 0; lineIndex < lines.Length; lineIndex++) {
                        string headerName = "";
                        string headerValue = lines[lineIndex];
                        // Lines that start with whitespace are folded continuations. They keep an
                        // empty name, and b() appends them to the previous header.
                        if (!char.IsWhiteSpace(lines[lineIndex][0])) {
                            int colon = lines[lineIndex].IndexOf(":");
                            if (colon > 0) {
                                headerName = ipm80dl.a(headerValue, 0, colon);
                                headerValue = ipm80dl.a(headerValue, colon + 1);
                            } else if (colon == 0 && ignoreEmptyHeaderFields) {
                                headerName = ipm80dl.a(headerValue, colon + 1).Trim();
                                headerValue = "";
                            }
                        }
                        // The value keeps the space after the colon; 'Subject: Hi' yields the name
                        // Subject and the value ' Hi' before decoding.
                        headerValue = DecodeHeaderValue(headerValue);
                        b(headerName, headerValue);
                    }
                }
            }
        }

        /// <summary>
        /// Handles text and part fetches (actions 21 and 22). It finds the body item and converts
        /// it to bytes, decodes them when autoDecodeParts is on, passes them to the output when
        /// b4() is true, and stores the text in messageText.
        /// </summary>
        private void ParseMessageText()
        {
            if (ParseMailboxSizeUpdate()) return;
            ipm80b2 parser = new ipm80b2(og);
            parser.a();
            parser.a();
            parser.a();
            parser = new ipm80b2(parser.a(false), true);
            byte[] data = ipm80h4.b;
            string name;
            while ((name = parser.a().ToUpper()).Length > 0) {
                string value = parser.a(false);
                if (name.Equals("UID")) {
                    messageId = value;
                } else if (name.StartsWith("BODY") || name.StartsWith("RFC822")) {
                    // A line ending is appended unless the text is streamed, so messageText ends
                    // with ipm80h4.ko.
                    data = ((ipm80h4) this).s.a(streamMessageText ? value : value + ipm80h4.ko);
                }
                // Stops reading items once both an ID and body data are present.
                if (messageId.Length > 0 && data.Length > 0) {
                    break;
                }
            }
            messageText = ipm80h4.km;
            // In streaming mode the bytes go to StreamMessageText and messageText stays empty.
            if (streamMessageText) {
                StreamMessageText(data);
                return;
            }
            try {
                // The part's own Content-Transfer-Encoding from action 50 takes precedence.
                // Without it, the encoding from a single-part BODYSTRUCTURE is used. Mode 2
                // decodes quoted-printable and mode 1 decodes base64. 7bit, 8bit and binary pass
                // through, and any other value goes to dv with code 317.
                if (autoDecodeParts) {
                    string encoding = partTransferEncoding;
                    if (encoding == null || encoding.Length == 0) {
                        encoding = messageTransferEncoding;
                    }
                    if (ipm80dl.c(encoding, "quoted-printable")) {
                        data = ipm80dl.b(2, data);
                    } else if (ipm80dl.c(encoding, "base64")) {
                        data = ipm80dl.b(1, data);
                    } else if (!ipm80dl.c(encoding, "7bit") && !ipm80dl.c(encoding, "8bit") && !ipm80dl.c(encoding, "binary")) {
                        dv(317, "Unknown content encoding \"" + encoding + "\".");
                    }
                }
            } catch (ipm80o error) {
                ((ipm80h4) this).g(error);
                ((ipm80h4) this).d(error);
                // A decoding failure is reported through g and d, and the method returns with
                // messageText left empty.
                return;
            }
            // When b4() is true, the bytes are also passed to a(data, ipm80h4.b), preceded by
            // a(0L) when base.g is set. Failures are reported through d and g, and messageText is
            // still filled.
            if (b4()) {
                try {
                    if (base.g.Length != 0) {
                        ((ipm80a7) this).a(0L);
                    }
                    a(data, ipm80h4.b);
                } catch (ipm80o error) {
                    ((ipm80h4) this).d(error);
                    ((ipm80h4) this).g(error);
                }
            }
            // The bytes are converted to text with s.a. When autoDecodeParts is on and a part
            // charset is known, the text is re-encoded from dx() into that charset.
            messageText = ((ipm80h4) this).s.a(data);
            if (autoDecodeParts && partCharset.Length > 0) {
                messageText = ipm80dl.a(ipm80dl.a(messageText, dx()), partCharset);
            }
        }

        /// <summary>
        /// Writes body bytes to an output instead of messageText, and does nothing unless b4() is
        /// true. A file named by base.g takes precedence over a stream in base.i. With
        /// autoDecodeParts, the bytes pass through an ipm80ap decoder using the same mode codes as
        /// ParseMessageText.
        /// </summary>
        private void StreamMessageText(byte[] data)
        {
            if (!b4()) {
                return;
            }
            nsoftware.core.j2cs.ipm80l input = new nsoftware.core.j2cs.ipm80l(data);
            bool openedFile = false;
            try {
                try {
                    // A file opened here is marked in openedFile so the finally block closes it
                    // and clears base.i; a stream supplied through base.i is left open.
                    if (base.g.Length != 0) {
                        base.i = new nsoftware.core.j2cs.ipm80d(base.g);
                        openedFile = true;
                    }
                    if (base.i == null) {
                        string message = "Either a stream or a filename must be specified when StreamMessageText=true.";
                        throw new ipm80o(315, message);
                    }
                    if (autoDecodeParts) {
                        string encoding = partTransferEncoding;
                        if (encoding == null || encoding.Length == 0) {
                            encoding = messageTransferEncoding;
                        }
                        // The decoder reads from the in-memory input and writes to base.i. After
                        // r(), the method returns without the raw write below, and the finally
                        // block still closes any file it opened.
                        ipm80ap decoder = new ipm80ap(null, ((ipm80h4) this).w);
                        decoder.a((nsoftware.core.j2cs.ipm80g) input);
                        decoder.b(base.i);
                        if (ipm80dl.c(encoding, "quoted-printable")) {
                            decoder.e(2);
                            decoder.r();
                            return;
                        }
                        if (ipm80dl.c(encoding, "base64")) {
                            decoder.e(1);
                            decoder.r();
                            return;
                        }
                        if (!ipm80dl.c(encoding, "7bit") && !ipm80dl.c(encoding, "8bit") && !ipm80dl.c(encoding, "binary")) {
                            dv(317, "Unknown content encoding \"" + encoding + "\".");
                        }
                    }
                    // Encodings that need no decoding, and the case where autoDecodeParts is off,
                    // write the raw bytes.
                    a(data, ipm80h4.b);
                } catch (System.IO.IOException ioError) {
                    // IO failures are wrapped in ipm80o so that both kinds of error are reported
                    // the same way, through d and g, and are not thrown.
                    ipm80o error = new ipm80o((Exception) ioError);
                    ((ipm80h4) this).d(error);
                    ((ipm80h4) this).g(error);
                } catch (ipm80o error) {
                    ((ipm80h4) this).d(error);
                    ((ipm80h4) this).g(error);
                }
            } finally {
                // Close errors are ignored so that base.i is still cleared.
                if (openedFile) {
                    try {
                        base.i.d0();
                    } catch (System.IO.IOException) {
                    }
                    base.i = null;
                }
            }
        }

        /// <summary>
        /// ACL replies look like '* ACL mailbox id rights id rights ...'. c() raises one event per
        /// identifier/rights pair, and nothing is stored.
        /// </summary>
        private void ParseAclResponse()
        {
            if (ParseMailboxSizeUpdate()) return;
            ipm80b2 parser = new ipm80b2(og);
            parser.a();
            parser.a();
            string mailboxName = parser.a();
            while (parser.b()) {
                string identifier = parser.a();
                string rights = parser.a();
                c(mailboxName, identifier, rights);
            }
        }

        /// <summary>
        /// Sends one authentication step. The trace shows a non-empty response as asterisks and an
        /// empty response as is. With checkOk, og must begin with the current tag counter followed
        /// by ' OK ', otherwise error 311 is thrown; intermediate steps pass false because the
        /// server replies with another challenge.
        /// </summary>
        private void SendAuthResponse(string response, bool checkOk)
        {
            ch(0, string.IsNullOrEmpty(response) ? response : "********");
            d(response, ipm80h4.ko);
            ch(1, og);
            if (checkOk && !og.StartsWith(commandCounter + " OK ")) {
                throw new ipm80o(311, "IMAP protocol error. " + og + ".");
            }
        }

        /// <summary>
        /// Builds '&lt;tag&gt; COMMAND [arg1] [arg2] [{n}]'. A null argument is left out and an
        /// empty argument is sent as "". Untagged replies are handed to the parsers and '+' lines
        /// are ignored except during authentication. A tagged OK returns and any other tagged reply
        /// throws 311.
        /// </summary>
        private void SendCommand(string command, string argument1, string argument2, string literal)
        {
            nsoftware.core.j2cs.ipm80k builder = new nsoftware.core.j2cs.ipm80k();
            // The counter is incremented before use, so each command has a new tag and
            // SendAuthResponse can check replies against it.
            string tag = ipm80dl.b(commandCounter = commandCounter + 1);
            builder.a(tag).a(' ');
            builder.a(command);
            if (argument1 != null) {
                builder.a(" ").a(argument1.Length > 0 ? argument1 : "\"\"");
            }
            if (argument2 != null) {
                builder.a(" ").a(argument2.Length > 0 ? argument2 : "\"\"");
            }
            // The literal is announced by its character count, and its text is sent after the
            // server's continuation line.
            if (literal != null) {
                builder.a(" {").a(ipm80h4.km + literal.Length).a("}");
            }
            string line = builder.a();
            string traceLine = line;
            // For LOGIN the traced copy replaces the password with asterisks; the real line below
            // still carries it.
            if (command == "LOGIN" && argument2 != null) {
                traceLine = tag + " " + command + " " + (argument1 != null && argument1.Length > 0 ? argument1 : "\"\"") + " ********";
            }
            ch(0, traceLine);
            d(line, ipm80h4.ko);
            if (literal != null) {
                ch(1, og);
                ch(0, literal);
                ai(literal);
                d(ipm80h4.k);
            }
            // Each pass inspects og, starting with the reply current after sending, and az() at
            // the bottom reads the next line. Lines that are neither untagged, continuation nor
            // this command's tag are traced and skipped.
            while (true) {
                ch(1, og);
                if (og.StartsWith("*")) {
                    // Mode 30 is set only by SortMessages. Under action 9 the line is kept as
                    // searchResponse. Otherwise a '* SORT 7 2 9' line gives the message set 7,2,9,
                    // and any other untagged line empties messageSet.
                    if (responseMode == 30) {
                        if (currentAction == 9) {
                            searchResponse = og;
                        } else {
                            r(og.StartsWith("* SORT ") ? ipm80dl.a(og, 7).Replace(' ', ',') : "");
                        }
                    } else {
                        switch (currentAction) {
                        case 1:
                        case 4:
                        case 5:
                        case 52:
                            ParseSelectResponse();
                            break;
                        case 9:
                            // During the per-ID fetches after a search, replies are FETCH data.
                            // Otherwise the untagged line is the SEARCH or SORT result.
                            if (responseMode == 29) {
                                ParseFetchResponse();
                            } else {
                                searchResponse = og;
                            }
                            break;
                        case 15:
                        case 16:
                            ParseListResponse();
                            break;
                        case 19:
                        case 50:
                            ParseFetchResponse();
                            break;
                        case 20:
                            ParseHeaders();
                            break;
                        case 21:
                        case 22:
                            ParseMessageText();
                            break;
                        case 31:
                            ParseAclResponse();
                            break;
                        case 51:
                            ParseMimePartHeaders();
                            break;
                        }
                    }
                } else if (og.StartsWith("+")) {
                    // Authentication mechanisms need the server challenge, so action 2 returns on
                    // the continuation line. For every other action '+' lines are skipped.
                    if (currentAction == 2) {
                        return;
                    }
                } else if (og.StartsWith(tag)) {
                    if (og.StartsWith(tag + " OK ")) {
                        return;
                    }
                    // NO, BAD or any other tagged status ends the command with error 311 carrying
                    // the server line.
                    throw new ipm80o(311, "IMAP protocol error. " + og + ".");
                }
                az();
            }
        }

        private void SendCommand(string command)
        {
            SendCommand(command, (string) null, (string) null, (string) null);
        }

        private void SendCommand(string command, string argument)
        {
            SendCommand(command, argument, (string) null, (string) null);
        }

        private void SendCommand(string command, string argument1, string argument2)
        {
            SendCommand(command, argument1, argument2, (string) null);
        }

        /// <summary>
        /// Guard for actions that need an open mailbox; throws 314 until SELECT or EXAMINE has
        /// succeeded on the current connection.
        /// </summary>
        internal void bg()
        {
            if (!mailboxSelected) {
                throw new ipm80o(314, "Please select a mailbox first.");
            }
        }

        /// <summary>
        /// Sorting runs first because a SORT reply can replace messageSet. The emptiness check
        /// therefore applies to the set that will actually be sent, and throws 315.
        /// </summary>
        private void CheckMessageSet()
        {
            SortMessages();
            if (messageSet.Length == 0) {
                throw new ipm80o(315, "MessageSet cannot be empty for this Action.");
            }
        }

        /// <summary>
        /// Wraps flags in parentheses unless they already start with '('; \Seen becomes (\Seen).
        /// </summary>
        private string FormatFlags(string flags)
        {
            if (flags.StartsWith(ri)) {
                return flags;
            } else {
                return ri + flags + rj;
            }
        }

        /// <summary>
        /// True only when no action is in progress.
        /// </summary>
        public bool bp()
        {
            return currentAction == 0;
        }

        public void b(int action)
        {
            RunAction(action);
        }

        internal override void b9()
        {
            ((ipm80fk) this).az = 3;
        }

        private void RunAction(int action)
        {
            RunAction(action, "");
        }

        /// <summary>
        /// Action 0 calls dn() and returns without taking the lock. Other actions check busy state
        /// and connection under the lock, run their protocol exchange outside it, and reset state
        /// in a finally block under the lock again.
        /// </summary>
        private void RunAction(int action, string argument)
        {
            if (action == 0) {
                dn();
                return;
            }
            lock (((ipm80h4) this).w) {
                // Only one action may run at a time, except that a running IDLE (52) may be
                // interrupted.
                if (currentAction != 0 && action != 0 && currentAction != 52) {
                    throw new ipm80o(312, "Busy performing current action.");
                }
                // During IDLE the request only sends DONE. The IDLE command's SendCommand then
                // receives its tagged OK and completes, and the requested action is not run in
                // this call.
                if (currentAction == 52) {
                    ai("DONE" + ipm80h4.ko);
                    ch(0, "DONE");
                    return;
                }
                v();
                // Every action except connect (2) and logout (3) makes sure of a session first.
                // The nested call can take the lock again because C# locks are re-entrant for the
                // same thread, and it runs while currentAction is still 0.
                if (!cv() && action != 2 && action != 3) {
                    RunAction(2);
                }
                // Set only after the nested connect has finished, because that call's finally
                // resets currentAction to 0.
                currentAction = action;
                responseMode = 0;
            }
            try {
                string fetchItems = "";
                switch (action) {
                case 1:
                    SendCommand("NOOP");
                    break;
                case 52:
                    // The value from di() and the thread in h are saved before IDLE, and bd(0) and
                    // bi() are applied. The finally block restores both even when IDLE fails.
                    int savedTimeout = di();
                    bd(0);
                    System.Threading.Thread idleThread = ((ipm80au) this).h;
                    bi();
                    try {
                        SendCommand("IDLE");
                    } finally {
                        bd(savedTimeout);
                        ((ipm80au) this).a(idleThread);
                    }
                    break;
                case 2:
                    // Connecting happens only when cv() is false. The authentication below runs in
                    // every case, so calling action 2 on a live session logs in again.
                    if (!cv()) {
                        ch(2, "Connecting to IMAP server.");
                        mailboxSelected = false;
                        cb();
                        bool greetingRead = false;
                        int sslMode = cp();
                        // With cp() equal to 2, or 0 on port 143, the plain-text greeting is read
                        // first, then STARTTLS is sent and c5() follows. With 0 on another port,
                        // or 1, c5() comes before the greeting. Other modes skip c5().
                        if (sslMode == 2 || (sslMode == 0 && c4() == 143)) {
                            az();
                            greetingRead = true;
                            ch(1, og);
                            SendCommand("STARTTLS");
                            c5();
                        } else if (sslMode == 0 || sslMode == 1) {
                            c5();
                        }
                        // Every path reads the server greeting exactly once before authentication.
                        if (!greetingRead) {
                            az();
                            ch(1, og);
                        }
                    }
                    // Selects the login mechanism by base.k: 0 LOGIN, 1 CRAM-MD5, 2 NTLM, 3 and 4
                    // PLAIN, 5 DIGEST-MD5, 6 GSSAPI. Other values send no login command.
                    switch (base.k) {
                    case 0:
                        SendCommand("LOGIN", user, password);
                        break;
                    case 1:
                        SendCommand("AUTHENTICATE CRAM-MD5");
                        // The challenge is the text after the first space of the '+' line that
                        // SendCommand returned on.
                        string challenge = ipm80dl.a(og, og.IndexOf(" ") + 1);
                        string cramResponse = ipm80dl.a(a(ipm80dl.f(challenge), user, password));
                        SendAuthResponse(cramResponse, true);
                        break;
                    case 2:
                        SendCommand("AUTHENTICATE NTLM");
                        // NTLM takes two round trips. The first reply is not checked, because the
                        // server answers with a challenge, and the second response is built from
                        // the text after the first space of that reply.
                        SendAuthResponse(a("NTLM", user, password, c2(), ""), false);
                        SendAuthResponse(a("NTLM", user, password, c2(), ipm80dl.a(og, og.IndexOf(" "))), true);
                        break;
                    case 3:
                    case 4:
                        SendCommand("AUTHENTICATE PLAIN");
                        ipm80fu plainMechanism = new ipm80fu();
                        plainMechanism.a(1);
                        SendAuthResponse(plainMechanism.bh(user, password, authorizationIdentity), true);
                        break;
                    case 5:
                        ipm80fa digestMechanism = new ipm80fa();
                        ((ipm80d1) digestMechanism).a(1);
                        // The digest service name is imap/ followed by the host from x(). The
                        // response has its line breaks removed so that it fits on one protocol
                        // line. The final empty response answers the server's last step and must
                        // get OK.
                        digestMechanism.b("imap/" + x());
                        SendCommand("AUTHENTICATE DIGEST-MD5");
                        digestMechanism.a(ipm80dl.a(og, og.IndexOf(" ") + 1));
                        string digestResponse = digestMechanism.bh(user, password, authorizationIdentity);
                        SendAuthResponse(digestResponse.Replace("\r\n", ""), false);
                        SendAuthResponse("", true);
                        break;
                    case 6:
                        SendCommand("AUTHENTICATE GSSAPI");
                        string servicePrincipal = c3();
                        // The service principal comes from c3() when set, otherwise IMAP4/
                        // followed by the host from c2().
                        if (servicePrincipal == null || servicePrincipal.Length == 0) servicePrincipal = "IMAP4/" + c2();
                        SendAuthResponse(a("Kerberos", user, password, servicePrincipal, ""), false);
                        SendAuthResponse(e(ipm80dl.a(og, og.IndexOf(" ") + 1), user), true);
                        break;
                    }
                    break;
                case 3:
                    // LOGOUT is sent only while cv() is true; k(false) then ends the connection.
                    if (cv()) {
                        SendCommand("LOGOUT");
                        ch(2, "Forcing disconnection from IMAP server.");
                        this.k(false);
                    }
                    break;
                case 4:
                    mailboxFlags = "";
                    // Mailbox counters are cleared before the command, so counts missing from the
                    // reply read as 0. mailboxSelected becomes true only after the tagged OK.
                    recentMessageCount = messageCount = 0;
                    uidValidity = ipm80h4.km;
                    SendCommand("SELECT", ipm80b2.a(mailbox));
                    mailboxSelected = true;
                    break;
                case 5:
                    // EXAMINE clears the same counts as SELECT but leaves uidValidity unchanged.
                    mailboxFlags = "";
                    recentMessageCount = messageCount = 0;
                    SendCommand("EXAMINE", ipm80b2.a(mailbox));
                    mailboxSelected = true;
                    break;
                case 6:
                    SendCommand("CREATE", ipm80b2.a(mailbox));
                    break;
                case 7:
                    SendCommand("DELETE", ipm80b2.a(mailbox));
                    break;
                case 8:
                    SendCommand("RENAME", ipm80b2.a(mailbox), ipm80b2.a(newName));
                    break;
                case 9:
                    bg();
                    searchResponse = "";
                    messageInfos.Clear();
                    string searchCommand;
                    string criteria = searchCriteria;
                    // With sort criteria the search becomes SORT (criteria) charset, using UTF-8
                    // when dx() is empty, and empty criteria become ALL. For example, DATE with
                    // UIDs on gives 'UID SORT (DATE) UTF-8 ALL'.
                    if (sortCriteria.Length > 0) {
                        string charset = dx();
                        if (charset.Length == 0) {
                            charset = "UTF-8";
                        }
                        searchCommand = "SORT (" + sortCriteria + ") " + charset;
                        if (criteria.Length == 0) {
                            criteria = "ALL";
                        }
                    } else {
                        searchCommand = "SEARCH";
                    }
                    // alwaysReturnUids also switches the search to UIDs, so the later fetches and
                    // the reported IDs are UIDs.
                    if (useUids || alwaysReturnUids) {
                        searchCommand = "UID " + searchCommand;
                    }
                    SendCommand(searchCommand, criteria);
                    string resultId;
                    // ID-only mode: all message fields are cleared and each ID from the result is
                    // reported as a message info with empty details.
                    if (skipFetchAfterSearch) {
                        messageText = ipm80h4.km;
                        messageDeliveryTime = ipm80h4.km;
                        messageDate = ipm80h4.km;
                        messageReplyTo = ipm80h4.km;
                        messageSender = ipm80h4.km;
                        messageFrom = ipm80h4.km;
                        messageFlags = ipm80h4.km;
                        messageNetId = ipm80h4.km;
                        messageInReplyTo = ipm80h4.km;
                        messageId = ipm80h4.km;
                        messageContentParams = ipm80h4.km;
                        messageContentType = ipm80h4.km;
                        messageSubject = ipm80h4.km;
                        messageSize = 0;
                        messageHeaders.Clear();
                        messageRecipients.Clear();
                        ipm80b2 resultParser = new ipm80b2(searchResponse);
                        resultParser.a();
                        resultParser.a();
                        // The first two reads skip '*' and the SEARCH or SORT word, leaving one ID
                        // per read until an empty token ends the list.
                        while ((resultId = resultParser.a()).Length > 0) {
                            messageId = resultId;
                            a(messageId, ipm80h4.km, ipm80h4.km, ipm80h4.km, ipm80h4.km, 0);
                        }
                        messageId = ipm80h4.km;
                    } else {
                        ipm80b2 resultParser = new ipm80b2(searchResponse);
                        resultParser.a();
                        resultParser.a();
                        // Mode 29 routes each untagged reply of the following fetches to
                        // ParseFetchResponse.
                        responseMode = 29;
                        string fetchCommand = useUids || alwaysReturnUids ? "UID FETCH" : "FETCH";
                        while ((resultId = resultParser.a()).Length > 0) {
                            // One FETCH per matching ID, each with fetchOption as the item list.
                            SendCommand(fetchCommand, resultId, fetchOption);
                        }
                    }
                    break;
                case 10:
                    bg();
                    // The message body is the folded header block, a line break and messageText,
                    // or messageText alone when there are no headers. It is sent as a literal, and
                    // the flags argument is left out when messageFlags is empty.
                    string appendData = (messageHeaders.a() > 0 ? e(true) + ipm80h4.ko : ipm80h4.km) + messageText;
                    SendCommand("APPEND", ipm80b2.a(mailbox), messageFlags.Length > 0 ? FormatFlags(messageFlags) : null, appendData);
                    break;
                case 11:
                    bg();
                    CheckMessageSet();
                    SendCommand(useUids ? "UID COPY" : "COPY", messageSet, ipm80b2.a(mailbox));
                    break;
                case 26:
                    bg();
                    CheckMessageSet();
                    SendCommand(useUids ? "UID COPY" : "COPY", messageSet, ipm80b2.a(mailbox));
                    // COPY followed by marking the originals \Deleted. They are removed only by a
                    // later EXPUNGE or CLOSE.
                    SendCommand(useUids ? "UID STORE" : "STORE", messageSet, "+FLAGS (\\Deleted)");
                    break;
                case 27:
                    bg();
                    CheckMessageSet();
                    SendCommand(useUids ? "UID STORE" : "STORE", messageSet, "+FLAGS (\\Deleted)");
                    break;
                case 12:
                    bg();
                    SendCommand("CHECK");
                    break;
                case 13:
                    bg();
                    SendCommand("EXPUNGE");
                    break;
                case 14:
                    bg();
                    SendCommand("CLOSE");
                    break;
                case 15:
                    mailboxList.Clear();
                    // mailbox is sent as the LIST pattern with an empty reference name. The list
                    // is cleared first, while LSUB below adds to any existing entries.
                    SendCommand("LIST \"\"", ipm80b2.a(mailbox));
                    break;
                case 16:
                    SendCommand("LSUB \"\"", ipm80b2.a(mailbox));
                    break;
                case 17:
                    SendCommand("SUBSCRIBE", ipm80b2.a(mailbox));
                    break;
                case 18:
                    SendCommand("UNSUBSCRIBE", ipm80b2.a(mailbox));
                    break;
                case 19:
                    messageInfos.Clear();
                    bg();
                    CheckMessageSet();
                    // With alwaysReturnUids, a fixed item list with UID replaces fetchOption, so
                    // that every reply carries a UID.
                    fetchItems = alwaysReturnUids ? "(FLAGS INTERNALDATE RFC822.SIZE ENVELOPE BODY UID)" : fetchOption;
                    SendCommand(useUids ? "UID FETCH" : "FETCH", messageSet, fetchItems);
                    break;
                case 20:
                    bg();
                    CheckMessageSet();
                    // BODY.PEEK leaves the \Seen flag unchanged, which RFC822.HEADER does not.
                    fetchItems = peekMode ? "BODY.PEEK[HEADER]" : "RFC822.HEADER";
                    if (alwaysReturnUids) {
                        fetchItems = "(" + fetchItems + " UID)";
                    }
                    SendCommand(useUids ? "UID FETCH" : "FETCH", messageSet, fetchItems);
                    break;
                case 21:
                    bg();
                    CheckMessageSet();
                    // A byte range always fetches from the whole message with PEEK. For example,
                    // startByte 11 and endByte 20 give BODY.PEEK[]<10.10>, an offset of 10 and a
                    // length of 10 octets.
                    if (startByte > 0 || endByte > 0) {
                        fetchItems = string.Concat(new object[] {
                            "BODY.PEEK[]<",
                            startByte == 0 ? 0 : startByte - 1,
                            ".",
                            endByte > 0 ? endByte - startByte + 1 : 0,
                            ">"
                        });
                    } else {
                        fetchItems = peekMode ? "BODY.PEEK[TEXT]" : "RFC822.TEXT";
                    }
                    if (alwaysReturnUids) {
                        fetchItems = "(" + fetchItems + " UID)";
                    }
                    SendCommand(useUids ? "UID FETCH" : "FETCH", messageSet, fetchItems);
                    break;
                case 50:
                    bg();
                    // Needs a part ID and a range whose end is not before its start. Unlike most
                    // message actions, this one does not call CheckMessageSet.
                    if (partId.Length == 0 || endByte < startByte) {
                        throw new ipm80o(315, "A valid PartId is required for this Action.");
                    }
                    fetchItems = "BODY[" + partId + ".MIME]";
                    SendCommand(useUids ? "UID FETCH" : "FETCH", messageSet, fetchItems);
                    break;
                case 22:
                    bg();
                    if (partId.Length == 0 || endByte < startByte) {
                        throw new ipm80o(315, "A valid PartId is required for this Action.");
                    }
                    // The same partial-range suffix as action 21 is appended to BODY[part] or
                    // BODY.PEEK[part].
                    fetchItems = "BODY" + (peekMode ? ".PEEK" : "") + "[" + partId + "]";
                    if (startByte > 0 || endByte > 0) {
                        fetchItems = string.Concat(new object[] {
                            fetchItems,
                            "<",
                            startByte == 0 ? 0 : startByte - 1,
                            ".",
                            endByte > 0 ? endByte - startByte + 1 : 0,
                            ">"
                        });
                    }
                    SendCommand(useUids ? "UID FETCH" : "FETCH", messageSet, fetchItems);
                    break;
                case 23:
                    bg();
                    CheckMessageSet();
                    SendCommand(useUids ? "UID STORE" : "STORE", messageSet, "FLAGS " + FormatFlags(messageFlags));
                    break;
                case 24:
                    bg();
                    CheckMessageSet();
                    SendCommand(useUids ? "UID STORE" : "STORE", messageSet, "+FLAGS " + FormatFlags(messageFlags));
                    break;
                case 25:
                    bg();
                    CheckMessageSet();
                    SendCommand(useUids ? "UID STORE" : "STORE", messageSet, "-FLAGS " + FormatFlags(messageFlags));
                    break;
                case 31:
                    SendCommand("GETACL", ipm80b2.a(mailbox));
                    break;
                case 32:
                    SendCommand("DELETEACL", ipm80b2.a(mailbox), aclIdentifier);
                    break;
                case 33:
                    SendCommand("SETACL", ipm80b2.a(mailbox), aclIdentifier + " " + aclRights);
                    break;
                case 51:
                    bg();
                    CheckMessageSet();
                    mimePartHeaders = "";
                    fetchItems = "BODY[" + argument + ".MIME]";
                    // Always a plain FETCH with the part given as the argument; useUids is not
                    // applied here.
                    SendCommand("FETCH", messageSet, fetchItems);
                    break;
                case 28:
                    SendCommand(customCommand);
                    break;
                }
            } finally {
                // The reset happens even after an exception, so a failed command does not leave
                // the component busy or in a special response mode.
                lock (((ipm80h4) this).w) {
                    currentAction = 0;
                    bi();
                    responseMode = 0;
                    if (((ipm80h4) this).t != null) {
                        if (((ipm80h4) this).t.a() == 201) {
                            try {
                                ((ipm80fk) this).a(false, false);
                            } catch (ipm80o) {
                            }
                        }
                        dy();
                    }
                    // Text and part fetches additionally call cc() once they finish.
                    if (action == 21 || action == 22) {
                        cc();
                    }
                }
            }
        }

        /// <summary>
        /// Runs only when sort criteria are set. It asks the server to order messageSet, or else
        /// the search criteria, or else ALL. Mode 30 makes SendCommand replace messageSet with the
        /// sorted IDs joined by commas.
        /// </summary>
        private void SortMessages()
        {
            if (sortCriteria.Length > 0) {
                bg();
                searchResponse = "";
                // Parentheses are added only where missing.
                string criteria = (ar().StartsWith("(") ? "" : "(") + sortCriteria + (ar().EndsWith(")") ? "" : ")");
                string charset = dx().Length > 0 ? dx() : "UTF-8";
                // For example, messageSet 1:10 and criteria REVERSE DATE with dx() empty send
                // 'SORT (REVERSE DATE) UTF-8 1:10'.
                string messages = r().Length > 0 ? messageSet : searchCriteria.Length > 0 ? searchCriteria : "ALL";
                // responseMode is set back to 0 on success; if SendCommand throws, the finally
                // block of RunAction resets it.
                responseMode = 30;
                string command = useUids ? "UID SORT" : "SORT";
                SendCommand(command, criteria + " " + charset + " " + messages);
                responseMode = 0;
            }
        }

        /// <summary>
        /// Builds the header block from messageHeaders, one entry per line ending in CRLF. With
        /// fold true each line comes from s.a given 'Name: ', the value and 72; action 10 uses this
        /// when building an APPEND body.
        /// </summary>
        internal string e(bool fold)
        {
            string text = "";
            for (int index = 0; index < messageHeaders.a(); index++) {
                ipm80dz header = (ipm80dz) messageHeaders.b(index);
                if (fold) {
                    text = text + ((ipm80h4) this).s.a(header.b() + ": ", header.a(), 72) + "\r\n";
                } else {
                    text = text + header.b() + ": " + header.a() + "\r\n";
                }
            }
            return text;
        }

        /// <summary>
        /// NIL becomes an empty string. Other values are decoded through s.d only while
        /// autoDecodeHeaders is on.
        /// </summary>
        private string DecodeHeaderValue(string value)
        {
            if (ipm80dl.c(value, "NIL")) {
                return "";
            }
            if (autoDecodeHeaders) {
                return ((ipm80h4) this).s.d(value);
            }
            return value;
        }

        internal void b(byte[] data)
        {
            messageText = ipm80dl.a(data);
        }

        internal byte[] ae()
        {
            return ipm80dl.e(messageText);
        }

        /// <summary>
        /// Forwards connection status to the event sink; the extra text is not passed on.
        /// </summary>
        public override void cg(string connection, int code, string description, string extra)
        {
            if (events != null) {
                events.a(connection, code, description);
            }
        }

        public override void ci(int direction)
        {
            if (events != null) {
                events.a(direction);
            }
        }

        public override void ck(int direction)
        {
            if (events != null) {
                events.b(direction);
            }
        }

        /// <summary>
        /// An empty field name marks a folded line, which is appended to the last stored header
        /// through d(). A named header is added only while the count is under headerLimit. For
        /// example, with a limit of 2 the third header is dropped, but the header event still
        /// fires.
        /// </summary>
        public virtual void b(string field, string value)
        {
            if (field.Length == 0 && !(headerLimit != -1 && messageHeaders.a() > headerLimit)) {
                ((ipm80dz) messageHeaders.c()).d(value);
            } else if (headerLimit == -1 || messageHeaders.a() < headerLimit) {
                messageHeaders.a((object) new ipm80dz(field, value));
            }
            if (events != null) {
                events.a(field, value);
            }
        }

        public override void ch(int direction, string text)
        {
            // w(0) is called before every trace event, whether or not an event sink exists.
            w(0);
            if (events != null) {
                events.a(direction, text);
            }
        }

        public void c(string mailboxName, string identifier, string rights)
        {
            if (events != null) {
                events.a(mailboxName, identifier, rights);
            }
        }

        /// <summary>
        /// Stores a mailbox entry subject to mailboxLimit, then raises the mailbox event. The event
        /// fires even when the entry is not stored.
        /// </summary>
        public virtual void d(string name, string delimiter, string flags)
        {
            if (mailboxLimit == -1 || (mailboxLimit > 0 && bj() < mailboxLimit)) {
                ipm80hd entry = new ipm80hd(name, delimiter, flags);
                mailboxList.a((object) entry);
            }
            if (events != null) {
                events.b(name, delimiter, flags);
            }
        }

        /// <summary>
        /// Same limit rule as for mailboxes, using messageInfoLimit against the current count from
        /// ax().
        /// </summary>
        public virtual void a(string id, string subject, string date, string from, string flags, int size)
        {
            if (messageInfoLimit == -1 || (messageInfoLimit > 0 && ax() < messageInfoLimit)) {
                ipm80bs info = new ipm80bs(id, subject, date, from, flags, size);
                messageInfos.a((object) info);
            }
            if (events != null) {
                events.a(id, subject, date, from, flags, size);
            }
        }

        /// <summary>
        /// Same limit rule using messagePartLimit. ParseBodyPart calls this once for each part it
        /// finds.
        /// </summary>
        public virtual void a(string partNumber, int size, string contentType, string fileName, string encoding, string parameters, string multipartMode)
        {
            if (messagePartLimit == -1 || (messagePartLimit > 0 && n() < messagePartLimit)) {
                ipm80iu part = new ipm80iu(partNumber, size, contentType, fileName, encoding, parameters, multipartMode);
                messageParts.a((object) part);
            }
            if (events != null) {
                events.a(partNumber, size, contentType, fileName, encoding, parameters, multipartMode);
            }
        }

        /// <summary>
        /// The transfer event receives the cumulative count, the value base.m[direction].a computes
        /// from it, and the text of the chunk.
        /// </summary>
        public virtual void a(int direction, int bytesTransferred, string text)
        {
            if (events != null) events.a(direction, (long) bytesTransferred, base.m[direction].a(bytesTransferred), text);
        }

        /// <summary>
        /// Opening and closing parenthesis strings used to detect and build parenthesized lists in
        /// body structures and flag lists.
        /// </summary>
        internal static string ri = "(";
        internal static string rj = ")";
    }
}
