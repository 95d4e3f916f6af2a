using System.IO;

namespace nsoftware.core.j2cs {
	/// <summary>
	/// Reads a byte array.
	/// </summary>
	internal class ipm80l : ipm80g {
		/// <summary>
		/// A null array reads as empty; the stream is read-only.
		/// </summary>
		internal ipm80l(byte[] data) : base(new MemoryStream(data ?? new byte[0], false)) {
		}

		internal ipm80l(byte[] data, int offset, int length) : base(new MemoryStream(data, offset, length, false)) {
		}
	}
}
