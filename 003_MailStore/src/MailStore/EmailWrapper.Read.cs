namespace MailStore
{
	// Read side of EmailWrapper: headers, parts and EML text of the mail.
	public partial class EmailWrapper
	{
		/// <summary>
		/// E is applied to nativeEmail on every access; no value is cached in this wrapper.
		/// </summary>
		private unsafe EmailCore Core => Module1.E(nativeEmail);

		/// <summary>
		/// These getters always return 0. A null field is handed back as null.
		/// </summary>
		public int getEmailFrom(ref string from) { from = Core.From; return 0; }
		public int getReplyTo(ref string replyTo) { replyTo = Core.ReplyTo; return 0; }
		public int getEmailTo(ref string to) { to = Core.To; return 0; }
		public int getEmailCC(ref string cc) { cc = Core.CC; return 0; }
		public int getEmailBCC(ref string bcc) { bcc = Core.BCC; return 0; }
		public int getSubject(ref string subject) { subject = Core.Subject; return 0; }
		public int getDateEmail(ref string date) { date = Core.Date; return 0; }
		public int getIDUnique(ref string uniqueID) { uniqueID = Core.IDUnique; return 0; }
		public int getMessageUniqueID(ref string uniqueID) { uniqueID = Core.MessageUniqueID; return 0; }
		public int getMessageAccuse(ref string message) { message = Core.MessageAccuse; return 0; }

		// The EML text: as parsed or last generated, else generated now.
		public int getEml(ref string eml)
		{
			// Generate runs only when Eml is null, and its status is returned. Otherwise the
			// stored text is returned with 0.
			int result = Core.Eml == null ? Core.Generate() : 0;
			eml = Core.Eml;
			return result;
		}

		public unsafe int addMailPart(MailPartWrapper part) => Module1.ts(nativeEmail, part.getMailPartPtr());

		// A copy of part index (0 .. getNumberOfPart - 1), owned by the caller.
		public unsafe int getMailPart(int index, ref MailPartWrapper part)
		{
			MailPart* found = null;
			int result = Module1.tn(nativeEmail, index, &found);
			// On a nonzero status part is set to null, so test the status before using it.
			part = result == 0 ? new MailPartWrapper(found) : null;
			return result;
		}
	}
}
