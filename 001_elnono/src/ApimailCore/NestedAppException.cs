/*
 * An application exception that carries a second, nested exception next to the usual
 * InnerException, and keeps it through serialization and in its text form. GetObjectData stores it
 * under the key "NestedException", and the serialization constructor reads it back under the same
 * key, so the two must match.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Security;

namespace ApimailCore
{
	[Serializable]
	internal class NestedAppException : AppException
	{
		private const string MessageFormat = "\n{0}: {1}\n--- Start of primary exception ---\n{2}\n--- End of primary exception ---\n\n--- Start of nested exception ---\n{3}\n--- End of nested exception ---\n";

		private Exception secondaryException;

		protected NestedAppException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			this.SecondaryException = (Exception)info.GetValue("NestedException", typeof(Exception));
		}

		public NestedAppException(string message, Exception innerException, Exception nestedException) : base(message, innerException)
		{
			this.SecondaryException = nestedException;
		}

		public Exception SecondaryException
		{
			get
			{
				return this.secondaryException;
			}
			set
			{
				this.secondaryException = value;
			}
		}

		/// <summary>
		/// Builds the text from the type, the message, the inner exception and the nested
		/// exception, each in its own start and end block. A null message or exception becomes an
		/// empty string, so every block is always present.
		/// </summary>
		public override string ToString()
		{
			string text;
			if (this.InnerException != null)
			{
				text = this.InnerException.ToString();
			}
			else
			{
				text = string.Empty;
			}
			string text2;
			if (this.SecondaryException != null)
			{
				text2 = this.SecondaryException.ToString();
			}
			else
			{
				text2 = string.Empty;
			}
			return string.Format("\n{0}: {1}\n--- Start of primary exception ---\n{2}\n--- End of primary exception ---\n\n--- Start of nested exception ---\n{3}\n--- End of nested exception ---\n", new object[]
			{
				base.GetType(),
				(this.Message != null) ? this.Message : string.Empty,
				(text != null) ? text : string.Empty,
				(text2 != null) ? text2 : string.Empty
			});
		}

		[SecurityCritical]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("NestedException", this.SecondaryException, typeof(Exception));
		}
	}
}
