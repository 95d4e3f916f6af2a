using System;
using System.Runtime.Serialization;

namespace ApimailCore
{
	// Base of the program's own exceptions (NestedAppException).
	[Serializable]
	internal class AppException : Exception
	{
		public AppException() { }

		public AppException(string message, Exception innerException) : base(message, innerException) { }

		/// <summary>
		/// Needed so the [Serializable] exception can be rebuilt when deserialized.
		/// </summary>
		protected AppException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
}
