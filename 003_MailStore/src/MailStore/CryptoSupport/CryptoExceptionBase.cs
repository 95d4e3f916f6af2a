using System;
using System.Runtime.Serialization;

namespace CryptoSupport
{
	[Serializable]
	public class CryptoExceptionBase : Exception
	{
		public CryptoExceptionBase(string message) : base(message) { }
		public CryptoExceptionBase(string message, Exception innerException) : base(message, innerException) { }
		protected CryptoExceptionBase(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
}
