namespace Options
{
	/// <summary>
	/// Un compte de la liste des comptes : nom et dossier de base.
	/// </summary>
	public class AV3Account
	{
		public string AccountName = "";
		public string AccountBaseFolder = "";
	}
}
