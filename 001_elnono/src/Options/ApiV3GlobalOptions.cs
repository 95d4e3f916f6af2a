namespace Options
{
	/// <summary>
	/// Options générales d'Apimail.
	/// </summary>
	public class ApiV3GlobalOptions
	{
		public bool CryptMBox;
		public bool ShowInTaskBarWhenMinimized;
		public bool OpenPJAfterSave;
		public bool AskHPRIMHeader;
		public bool ExportImageFile;
		public bool RenamePJIfExist;
		public bool AutoCheckMail;
		public bool PopupOnNewMail;
		public bool NotifyOnNewMail = true;
		public bool SplitEmailMultiHPRIM;
		public bool DisableCPS;
		public bool SendEmailSuivi = true;
		public int AutoCheckDelay = 5;
		public int TimeoutOnMailInit = 30;
		public string PublicKey = "";
		public string X509 = "";
		public string PrivateKey = "";
		public string PasswdPrivateKey = "";
		public string UIDFilePath = "uid.xml";
	}
}
