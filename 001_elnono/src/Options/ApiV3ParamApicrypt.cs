namespace Options
{
	/// <summary>
	/// Paramètres APICRYPT v1.
	/// </summary>
	public class ApiV3ParamApicrypt
	{
		public string KeyPath = "";
		public bool ProxyMode;
		public bool DefaultSignApi;
	}
}
