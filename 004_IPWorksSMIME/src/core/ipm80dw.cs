namespace nsoftware.core
{

/// <summary>Events of the S/MIME engine: an error (dv) and a recipient of an encrypted message (dw: issuer, serial number).</summary>
internal interface ipm80dw
{

	/// <summary>
	/// Reports an error by code and description.
	/// </summary>
	void dv(int code, string description);

	/// <summary>
	/// Identifies a recipient by the issuer and serial number of its certificate, not by address.
	/// </summary>
	void dw(string issuer, string serialNumber);

}

}
