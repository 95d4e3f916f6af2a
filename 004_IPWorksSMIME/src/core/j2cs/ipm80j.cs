using System;

namespace nsoftware.core.j2cs {
		/// <summary>
		/// Splits a text into tokens at white space or at the given delimiters.
		/// </summary>
		internal class ipm80j {
			private string text;
			private char[] delimiters;
			private int position = 0;

			internal ipm80j(string text) : this(text, " \t\r\n\f") {
			}

			internal ipm80j(string text, string delimiters) {
				// A null text has no tokens, so b() throws at once.
				this.text = text == null ? "" : text;
				this.delimiters = delimiters.ToCharArray();
			}

			/// <summary>Whether a token remains.</summary>
			internal bool a() {
				while (position < text.Length && Array.IndexOf(delimiters, text[position]) >= 0) position++;
				return position < text.Length;
			}

			/// <summary>The next token with the given delimiters from now on.</summary>
			internal string a(string delimiters) {
				// The new delimiters stay in force for every later call.
				this.delimiters = delimiters.ToCharArray();
				return b();
			}

			/// <summary>The next token.</summary>
			internal string b() {
				if (!a()) throw new InvalidOperationException("No more tokens.");
				int start = position;
				while (position < text.Length && Array.IndexOf(delimiters, text[position]) < 0) position++;
				// Runs of delimiters give no empty tokens: "a,,b" with "," yields "a" then "b".
				return text.Substring(start, position - start);
			}
		}
}
