using System.Text;

namespace nsoftware.core.j2cs {
	/// <summary>
	/// A string buffer.
	/// </summary>
	internal class ipm80k {
		private StringBuilder c;

		internal ipm80k() {
			c = new StringBuilder();
		}

		internal ipm80k(string s) {
			// A null s starts an empty buffer.
			c = new StringBuilder(s);
		}

		public string a() { return c.ToString(); }

		public ipm80k a(string s) { c.Append(s); return this; }

		public ipm80k a(char ch) { c.Append(ch); return this; }

		/// <summary>
		/// offset and count must lie within chars, else Append throws.
		/// </summary>
		public ipm80k a(char[] chars, int offset, int count) { c.Append(chars, offset, count); return this; }

		/// <summary>
		/// A null o appends nothing.
		/// </summary>
		public ipm80k a(object o) { c.Append(o); return this; }

		/// <summary>Cuts or pads (with NULs) the text to the length.</summary>
		public void a(int length) { c.Length = length; }

		public int b() { return c.Length; }

		public override string ToString() { return c.ToString(); }
	}
}
