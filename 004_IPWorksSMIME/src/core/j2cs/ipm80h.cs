using System;

namespace nsoftware.core.j2cs {
	/// <summary>
	/// System services: array copy and the clock.
	/// </summary>
	internal class ipm80h {
		public static void a(Array src, int srcPos, Array dest, int destPos, int length) {
			Array.Copy(src, srcPos, dest, destPos, length);
		}

		/// <summary>Milliseconds since 1970-01-01 UTC.</summary>
		public static long a() {
			// The constant is the Unix epoch in ticks; 10,000 ticks of 100 ns make 1 ms.
			return (DateTime.UtcNow.Ticks - 621355968000000000L) / 10000;
		}
	}
}
