namespace CryptoSupport
{
	public class OutputCharsetOptions
	{
		public enum Charset { Default, UTF8 }
	}
}
