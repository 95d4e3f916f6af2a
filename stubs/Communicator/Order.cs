// Stand-in for the order sent to the Apicrypt 2 companion (BRILALIN.APICRYPT2.Communicator), written from its callers.
using System.Collections.Generic;

namespace BRILALIN.APICRYPT2.Communicator
{
	public class Order
	{
		public string ApplicationId { get; set; }
		public string Action { get; set; }
		public Dictionary<string, string> Params { get; set; } = new Dictionary<string, string>();

		public string Param(string name)
		{
			string value;
			return Params.TryGetValue(name, out value) ? value : null;
		}
	}
}
