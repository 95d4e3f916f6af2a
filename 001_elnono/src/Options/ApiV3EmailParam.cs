namespace Options
{
	/// <summary>
	/// Compte de messagerie (POP / SMTP).
	/// </summary>
	public class ApiV3EmailParam
	{
		public string MailFrom = "";
		public string NomCompte = "";
		public string UserPOP = "";
		public string PasswordPOP = "";
		public string ServeurPop = "";
		public string ServeurSmtp = "";
		public bool DelayDeleteFromServer;
		public bool SavePopDLDebug;
		public bool SmtpAuth;
		public int LeaveOnServerFor = 7;
		public int SmtpPort = 25;
	}
}
