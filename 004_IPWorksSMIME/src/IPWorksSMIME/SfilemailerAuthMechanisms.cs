namespace nsoftware.IPWorksSMIME {
	/// <summary>Authentication of Sfilemailer (the numbers of the SMTP engine ipm80hi).</summary>
	public enum SfilemailerAuthMechanisms {
		amUserPassword = 0,
		amCRAMMD5 = 1,
		amNTLM = 2,
		/// <summary>
		/// The numbers go to the engine as raw ints and must match it, so amKerberos stays 6 and
		/// the gap after 2 is not closed.
		/// </summary>
		amKerberos = 6
	}
	public enum SfilemailerSensitivities {
		esUnspecified = 0,
		esPersonal = 1,
		esPrivate = 2,
		esCompanyConfidential = 3
	}
	public enum SfilemailerImportances {
		miUnspecified = 0,
		miHigh = 1,
		miNormal = 2,
		miLow = 3
	}
	public enum SfilemailerPriorities {
		epUnspecified = 0,
		epNormal = 1,
		epUrgent = 2,
		epNonUrgent = 3
	}
}
