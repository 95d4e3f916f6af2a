// Stand-in for the answer of the Apicrypt 2 companion (BRILALIN.APICRYPT2.Communicator), written from its callers.
using System.Xml.Linq;

namespace BRILALIN.APICRYPT2.Communicator
{
	public class OrderResponse
	{
		public OrderResponse(int errorCode, string errorMessage, XElement data)
		{
			ErrorCode = errorCode;
			ErrorMessage = errorMessage ?? "";
			Data = data as OrderData ?? new OrderData(data ?? new XElement("data"));
		}

		public int ErrorCode { get; private set; }
		public string ErrorMessage { get; private set; }
		public XElement Data { get; private set; }
		public string OrderSendedString { get; set; }
		public string ResponseString { get; set; }

		public bool IsSuccess()
		{
			return ErrorCode == 0;
		}

		public string ErrorPrettyMessage()
		{
			return IsSuccess() ? "" : string.Format("Erreur {0} du service APICRYPT2 : {1}", ErrorCode, ErrorMessage);
		}
	}
}
