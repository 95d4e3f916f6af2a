namespace nsoftware.IPWorksSMIME {
	/// <summary>Authentication of Shtmlmailer (the numbers of the SMTP engine ipm80hi).</summary>
	public enum ShtmlmailerAuthMechanisms {
		amUserPassword = 0,
		amCRAMMD5 = 1,
		amNTLM = 2,
		/// <summary>
		/// Numbering skips 3 to 5. Values travel as plain numbers, so keep each one as it stands;
		/// renumbering changes what gets selected.
		/// </summary>
		amKerberos = 6
	}
	public enum ShtmlmailerSensitivities {
		esUnspecified = 0,
		esPersonal = 1,
		esPrivate = 2,
		esCompanyConfidential = 3
	}
	public enum ShtmlmailerImportances {
		miUnspecified = 0,
		miHigh = 1,
		miNormal = 2,
		miLow = 3
	}
	public enum ShtmlmailerPriorities {
		epUnspecified = 0,
		epNormal = 1,
		epUrgent = 2,
		epNonUrgent = 3
	}
}
