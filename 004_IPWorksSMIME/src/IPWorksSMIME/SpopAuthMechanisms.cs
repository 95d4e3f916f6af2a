namespace nsoftware.IPWorksSMIME {
	/// <summary>Authentication of Spop (the numbers of its engine ipm80du).</summary>
	public enum SpopAuthMechanisms {
		amUserPassword = 0,
		amCRAMMD5 = 1,
		amNTLM = 2,
		amAPOP = 3,
		amSASLPlain = 4,
		amSASLDigestMD5 = 5,
		amKerberos = 6
	}
}
