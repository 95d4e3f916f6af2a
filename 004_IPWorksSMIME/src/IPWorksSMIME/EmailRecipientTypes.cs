namespace nsoftware.IPWorksSMIME {
	/// <summary>Kind of a MessageRecipient (the numbers of the SMTP engine: To, Cc, Bcc).</summary>
	public enum EmailRecipientTypes {
		rtTo = 0,
		rtCc = 1,
		rtBCc = 2
	}
}
