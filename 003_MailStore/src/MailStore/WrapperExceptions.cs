/*
 * Defines an exception that carries a second, nested exception alongside the standard
 * InnerException. It keeps that exception through serialization under the "NestedException" key
 * and prints both in ToString.
 */
using System;
using System.Runtime.Serialization;

namespace CryptoSupport
{
	[System.Serializable]
	internal class NestedCryptoException : CryptoExceptionBase
	{
		/// <summary>
		/// The placeholders are filled in order with the type, message, inner exception text and
		/// nested exception text.
		/// </summary>
		private const string FormatString = "\n{0}: {1}\n--- Start of primary exception ---\n{2}\n--- End of primary exception ---\n\n--- Start of nested exception ---\n{3}\n--- End of nested exception ---\n";

		private Exception nestedException;

		/// <summary>
		/// Reads back the value that GetObjectData stored, so the key name must match in both
		/// methods.
		/// </summary>
		protected NestedCryptoException(SerializationInfo info, StreamingContext context):base(info, context)
		{
			NestedException = (Exception)info.GetValue("NestedException", typeof(Exception));
		}

		public NestedCryptoException(string message, Exception innerException, Exception nested):base(message, innerException)
		{
			NestedException = nested;
		}

		public Exception NestedException
		{
			get
			{
				return nestedException;
			}
			set
			{
				nestedException = value;
			}
		}

		public override string ToString()
		{
			object[] args;
			string nestedText;
			string innerText;
			string message;
			// A missing inner or nested exception becomes an empty string, so its section prints
			// blank between the markers.
			if (InnerException != null)
			{
				innerText = InnerException.ToString();
			}
			else
			{
				innerText = string.Empty;
			}
			if (NestedException != null)
			{
				nestedText = NestedException.ToString();
			}
			else
			{
				nestedText = string.Empty;
			}
			args = new object[4];
			args[0] = GetType();
			if (Message != null)
			{
				message = Message;
			}
			else
			{
				message = string.Empty;
			}
			args[1] = message;
			if (innerText != null)
			{
				args[2] = innerText;
			}
			else
			{
				args[2] = string.Empty;
			}
			if (nestedText != null)
			{
				args[3] = nestedText;
			}
			else
			{
				args[3] = string.Empty;
			}
			return string.Format(FormatString, args);
		}

		/// <summary>
		/// base.GetObjectData runs first so the standard exception fields are stored before the
		/// nested exception is added.
		/// </summary>
		[System.Security.SecurityCritical]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("NestedException", NestedException, typeof(Exception));
		}
	}
}
