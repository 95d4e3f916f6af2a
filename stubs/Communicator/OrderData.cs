// Stand-in for the data of an Apicrypt 2 companion answer: child elements (key, cert, count), or only text (a mail),
// which ToString() gives back as is, since the callers take Data.ToString() as the raw mail.
using System.Xml.Linq;

namespace BRILALIN.APICRYPT2.Communicator
{
	public class OrderData : XElement
	{
		public OrderData() : base("data") { }

		public OrderData(XElement other) : base(other) { }

		public override string ToString()
		{
			return HasElements ? base.ToString() : Value;
		}
	}
}
