// Stand-in for the XML translator of the Apicrypt 2 companion client (BRILALIN.APICRYPT2.Communicator.Translator), written from its callers:
// <order app= action=><param name=>value</param></order> and <response code= message=><data>...</data></response>.
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace BRILALIN.APICRYPT2.Communicator.Translator
{
	public class XMLOrderTranslator
	{
		public string Translate(Order order)
		{
			XElement root = new XElement("order", new XAttribute("app", order.ApplicationId ?? ""), new XAttribute("action", order.Action ?? ""));
			foreach (var param in order.Params)
			{
				root.Add(new XElement("param", new XAttribute("name", param.Key), param.Value ?? ""));
			}
			return Write(root);
		}

		public Order ParseOrder(string text)
		{
			XElement root = Read(text);
			Order order = new Order { ApplicationId = (string)root.Attribute("app"), Action = (string)root.Attribute("action") };
			foreach (XElement param in root.Elements("param"))
			{
				order.Params[(string)param.Attribute("name")] = param.Value;
			}
			return order;
		}

		public string Translate(OrderResponse response)
		{
			return Write(new XElement("response", new XAttribute("code", response.ErrorCode), new XAttribute("message", response.ErrorMessage), new XElement(response.Data)));
		}

		public OrderResponse ParseResponse(string text)
		{
			XElement root = Read(text);
			return new OrderResponse((int)root.Attribute("code"), (string)root.Attribute("message"), root.Element("data")) { ResponseString = text };
		}

		// Line ends are written as character references so that a mail keeps its CR LF.
		private static string Write(XElement root)
		{
			StringBuilder text = new StringBuilder();
			using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true, NewLineHandling = NewLineHandling.Entitize, CheckCharacters = false }))
			{
				root.WriteTo(writer);
			}
			return text.ToString();
		}

		private static XElement Read(string text)
		{
			using (XmlReader reader = XmlReader.Create(new StringReader(text), new XmlReaderSettings { CheckCharacters = false }))
			{
				return XElement.Load(reader, LoadOptions.PreserveWhitespace);
			}
		}
	}
}
