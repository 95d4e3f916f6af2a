namespace nsoftware.IPWorksSMIME {
	/// <summary>Authentication of Simap (the numbers of its engine ipm80eo).</summary>
	public enum SimapAuthMechanisms {
		amUserPassword = 0,
		amCRAMMD5 = 1,
		amNTLM = 2,
		/// <summary>
		/// Value 3 is not used; keep the gap, since these travel as plain numbers.
		/// </summary>
		amSASLPlain = 4,
		amSASLDigestMD5 = 5,
		amKerberos = 6
	}
}
