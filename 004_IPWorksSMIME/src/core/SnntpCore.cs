using System;
using nsoftware.core.j2cs;

namespace nsoftware.core
{
    /// <summary>
    /// Engine of the public Snntp: the NNTP engine ipm80el under the names Snntp calls, and S/MIME on the
    /// article (ArticleText with the MIME headers of OtherHeaders, or the fetched article) through the Smime engine.
    /// </summary>
    internal class SnntpCore : ipm80el
    {
        private ipm80is smime;

        public SnntpCore(Object owner, Object context) : base(owner, context)
        {
            // S/MIME work is delegated to a separate Smime engine that shares this engine's w.
            smime = new ipm80is(null, ((ipm80h4)this).w);
        }

        public void ReportError(ipm80o error) { d(error); }
        public string Config(string setting) { return ar(setting); }
        public void Connect() { bh(); }
        public void Disconnect() { p(); }
        public void DoEvents() { dh(); }
        public void Interrupt() { dn(); }
        public void FetchArticle() { av(); }
        public void FetchArticleBody() { au(); }
        public void FetchArticleHeaders() { bb(); }
        public void GroupOverview() { z(); }
        public void GroupSearch() { u(); }
        public void ListGroups() { n(); }
        public void ListNewGroups() { a4(); }
        public void PostArticle() { ap(); }
        public void ResetHeaders() { ag(); }
        public string LocalizeDate(string date) { return s(date); }
        public void SetArticleStream(ipm80g stream) { a(stream); }

        public int getArticleCount() { return ao(); }
        public int getFirstArticle() { return al(); }
        public int getLastArticle() { return y(); }
        public string getArticleDate() { return aj(); }
        public string getArticleFrom() { return ab(); }
        public void setArticleFrom(string value) { i(value); }
        public string getArticleHeaders() { return t(); }
        public string getArticleId() { return x(); }
        public string getArticleReferences() { return ai(); }
        public void setArticleReferences(string value) { m(value); }
        public string getArticleReplyTo() { return a0(); }
        public void setArticleReplyTo(string value) { g(value); }
        public string getArticleSubject() { return r(); }
        public void setArticleSubject(string value) { e(value); }
        public string getArticleText() { return ak(); }
        public void setArticleText(string value) { n(value); }
        public string getAttachedFile() { return ca(); }
        public void setAttachedFile(string value) { ak(value); }
        public string getCheckDate() { return a1(); }
        public void setCheckDate(string value) { h(value); }
        public void setCommand(string value) { w(value); }
        public bool getConnected() { return cv(); }
        /// <summary>
        /// Setting true connects and setting false disconnects, so assigning the current state
        /// repeats that action.
        /// </summary>
        public void setConnected(bool value) { if (value) bh(); else p(); }
        public string getCurrentArticle() { return a7(); }
        public void setCurrentArticle(string value) { k(value); }
        public string getCurrentGroup() { return s(); }
        public void setCurrentGroup(string value) { f(value); }
        public bool getIdle() { return @as(); }
        public string getLastReply() { return b8(); }
        public string getLocalHost() { return c0(); }
        public void setLocalHost(string value) { an(value); }
        public int getMaxLines() { return ah(); }
        public void setMaxLines(int value) { f(value); }
        public string getNewsgroups() { return ax(); }
        public void setNewsgroups(string value) { o(value); }
        public int getNewsPort() { return a9(); }
        public void setNewsPort(int value) { d(value); }
        public string getNewsServer() { return bd(); }
        public void setNewsServer(string value) { v(value); }
        public string getOrganization() { return ar(); }
        public void setOrganization(string value) { t(value); }
        public string getOtherHeaders() { return bf(); }
        public void setOtherHeaders(string value) { p(value); }
        public string getOverviewRange() { return aq(); }
        public void setOverviewRange(string value) { x(value); }
        public string getPassword() { return ae(); }
        public void setPassword(string value) { q(value); }
        public string getUser() { return am(); }
        public void setUser(string value) { j(value); }
        public string getSearchHeader() { return aa(); }
        public void setSearchHeader(string value) { l(value); }
        public string getSearchPattern() { return bg(); }
        public void setSearchPattern(string value) { y(value); }
        public string getSearchRange() { return ac(); }
        public void setSearchRange(string value) { r(value); }
        public int getTimeout() { return di(); }
        public void setTimeout(int value) { bd(value); }
        public ipm80i getArticleList() { return af(); }
        public ipm80i getGroupList() { return an(); }
        public ipm80i getParsedHeaders() { return q(); }
        public ipm80a9 getFirewall() { return c7(); }
        public void setFirewall(ipm80a9 value) { a(value); }
        public object getSyncObject() { return dw(); }
        public void setSyncObject(object value) { ((ipm80h4)this).f(value); }

        public ipm80d2 getCertificate() { return smime.ac(); }
        public void setCertificate(ipm80d2 value) { smime.b(value); }
        public ipm80d2 getSignerCert() { return smime.x(); }
        public void setSignerCert(ipm80d2 value) { smime.a(value); }
        public ipm80i getRecipientCerts() { return smime.t(); }
        public void AddRecipientCert(byte[] certEncoded) { smime.a(certEncoded); }
        public string getEncryptingAlgorithm() { return smime.y(); }
        public void setEncryptingAlgorithm(string value) { smime.g(value); }
        public string getSigningAlgorithm() { return smime.r(); }
        public void setSigningAlgorithm(string value) { smime.h(value); }
        public bool getIncludeCertificate() { return smime.v(); }
        public void setIncludeCertificate(bool value) { smime.d(value); }
        public bool getIncludeChain() { return smime.z(); }
        public void setIncludeChain(bool value) { smime.e(value); }

        /// <summary>
        /// Protect takes 1 for sign, 2 for encrypt and 3 for both. Open takes 1 for decrypt, 2 for
        /// verify and 3 for both.
        /// </summary>
        public void Sign() { Protect(1); }
        public void Encrypt() { Protect(2); }
        public void SignAndEncrypt() { Protect(3); }
        public void Decrypt() { Open(1); }
        public void VerifySignature() { Open(2); }
        public void DecryptAndVerifySignature() { Open(3); }

        /// <summary>
        /// Signs and/or encrypts the article to post: ArticleText with the Content-* headers of OtherHeaders becomes
        /// the S/MIME entity, whose headers replace them in OtherHeaders.
        /// </summary>
        private void Protect(int operation)
        {
            string content = "", others = "";
            // Folded header lines are first unfolded into a single space, so a continued
            // Content-Type stays with its header.
            foreach (string line in ipm80dl.h(bf()).Replace("\r\n ", " ").Replace("\r\n\t", " ").Split(new string[] { ipm80h4.ko }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Content-* and MIME-Version lines describe the article body, so they move into
                // the S/MIME entity. All other headers stay in OtherHeaders.
                if (line.StartsWith("Content-", StringComparison.OrdinalIgnoreCase) || line.StartsWith("MIME-Version:", StringComparison.OrdinalIgnoreCase)) content += line + ipm80h4.ko;
                else others += line + ipm80h4.ko;
            }
            smime.d(content);
            smime.h(w());
            if (operation == 1) smime.n(); else if (operation == 2) smime.h(); else smime.g();
            b(smime.ah());
            // Trailing CRLFs are trimmed and a single ipm80h4.ko is appended, so the entity
            // headers join the rest without a blank line. A blank line would end the header block
            // early.
            string entity = ipm80dl.h(smime.ag()).TrimEnd('\r', '\n') + ipm80h4.ko;
            // The original MIME-Version line was moved into the entity, so one is added whenever
            // the S/MIME output lacks it.
            p(others + (entity.IndexOf("MIME-Version:", StringComparison.OrdinalIgnoreCase) < 0 ? "MIME-Version: 1.0" + ipm80h4.ko : "") + entity);
        }

        /// <summary>
        /// Decrypts and/or verifies the fetched article: its headers and text are the S/MIME entity; the text becomes
        /// the inner content and the headers those of the inner entity.
        /// </summary>
        private void Open(int operation)
        {
            // The fetched headers are the entity given to the Smime engine, and its results
            // replace the article text and headers.
            smime.d(t());
            smime.h(w());
            if (operation == 1) smime.f(); else if (operation == 2) smime.d(); else smime.l();
            b(smime.ah());
            u(smime.ag());
        }
    }
}
