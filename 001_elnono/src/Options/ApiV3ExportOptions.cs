namespace Options
{
	/// <summary>
	/// Options d'exportation d'un type de document ("biologie", "pj").
	/// </summary>
	public class ApiV3ExportOptions
	{
		public string Type = "";
		public string ExportPath = "";
		public string ExportExt = "";
		public string ExportFileName = "";
		public bool AutoExport;
		public bool ExportPreHPRIM;
		public bool ExportLastNameFirstName;
	}
}
