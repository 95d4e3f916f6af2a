namespace Options
{
	/// <summary>
	/// Options de l'annuaire (synchronisation, LDAP).
	/// </summary>
	public class ApiV3AnnuOptions
	{
		public bool SyncAnnu;
		public bool UseLdap;
		// champs séparés par ';' : [2] délai, [3] heure de synchronisation
		public string UrlParam = "";
		public string BaseDNNoProxy = "dc=apicrypt,dc=org";
		public string BaseDNProxy = "dc=apicrypt,dc=org";
		public string BaseDNInterrop = "";
		public string LdapAnnu = ApimailV3.ConfigServeurs.Url("LdapAnnu", "LDAP://annuaire.example");
	}
}
