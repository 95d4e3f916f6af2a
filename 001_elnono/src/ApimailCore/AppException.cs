using System;
using System.Runtime.Serialization;

namespace ApimailCore
{
	// Base of the program's own exceptions (NestedAppException).
	[Serializable]
	internal class cv : Exception
	{
		public cv() { }

		public cv(string message, Exception innerException) : base(message, innerException) { }

		protected cv(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
}
