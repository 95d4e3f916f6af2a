namespace nsoftware.core
{

/// <summary>A certificate store: open (d2), close (d3), list (ea), create (eh), export (ei), import (ej), issue (ek),
/// sign a request (el), import a signed request (em).</summary>
internal interface ipm80be
{

	/// <summary>
	/// storeType tells how the store bytes are read. The password is the one used to open them.
	/// </summary>
	void d2(int storeType, byte[] store, string password);

	void d3();

	void ea(ipm80cj listener);

	void eh(string subject, int serialNumber, int days, ipm80d2 issuer, ipm80ag info, j2cs.ipm80i extensions, string providerName, int keyLength);

	void ei(string fileName, string password);

	void ej(string fileName, string password, string subject, int flags);

	void ek(string subject, int serialNumber, int days, ipm80d2 issuer, ipm80ag info, j2cs.ipm80i extensions, string providerName, int keyLength);

	/// <summary>
	/// Unlike in eh and ek, the serial number here is a long, and the result comes back as a
	/// string.
	/// </summary>
	string el(byte[] request, long serialNumber, int days);

	void em(byte[] certificate, string containerName, string providerName, int flags);

}

}
