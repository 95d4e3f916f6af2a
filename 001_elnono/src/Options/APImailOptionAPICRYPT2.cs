namespace Options
{
	/// <summary>
	/// Options APICRYPT v2 (compagnon Apicrypt 2).
	/// </summary>
	public class APImailOptionAPICRYPT2
	{
		public string Username = "";
		public string Password = "";
		public string KeyPath = "";
		public bool UseApicrypt2;
		public bool HasAutoCheck;
		public int DelayAutoCheck;
		public int DelayDeleteOnServer;
		public int InteropAnnu;
	}
}
