using System.IO;

namespace nsoftware.core.j2cs {
	/// <summary>
	/// Collects written bytes in memory.
	/// </summary>
	internal class ipm80b : ipm80g {
		/// <summary>
		/// The stream is memory, so its bytes stay readable after closing.
		/// </summary>
		internal ipm80b() : base(new MemoryStream()) {
		}

		/// <summary>The bytes written so far (kept after closing).</summary>
		public byte[] b() { return ((MemoryStream) wi).ToArray(); }
	}
}
