namespace Options
{
	/// <summary>
	/// Options ésotériques (./esoterique.xml) : boîtes fonctionnelles, séparateur, comptes protégés par CPS.
	/// </summary>
	public class ApiV3Configuration
	{
		public bool activerBalf;
		/// <summary>
		/// Default ';', the same separator controlEmailFinder splits addresses on.
		/// </summary>
		public string characterSeparator = ";";
		public bool CryptCPS;
	}
}
