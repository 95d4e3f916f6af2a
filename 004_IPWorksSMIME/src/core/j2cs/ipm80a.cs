using System.Text;

namespace nsoftware.core.j2cs {
	/// <summary>
	/// Converts between the strings and byte arrays of the public properties.
	/// </summary>
	internal class ipm80a {
		/// <summary>
		/// UTF-8 with no byte order mark written.
		/// </summary>
		internal static readonly Encoding b = new UTF8Encoding(false);

		public static string a(byte[] value) {
			// Null gives an empty string, never null.
			return value == null ? "" : b.GetString(value);
		}

		public static byte[] a(string value) {
			// Null gives an empty array, never null.
			return value == null ? new byte[0] : b.GetBytes(value);
		}
	}
}
