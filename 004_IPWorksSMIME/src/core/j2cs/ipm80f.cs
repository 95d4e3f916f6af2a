using System;
using System.IO;

namespace nsoftware.core.j2cs {
	/// <summary>
	/// A file or directory path.
	/// </summary>
	internal class ipm80f {
		private string b;

		internal ipm80f(string path) {
			b = path;
		}

		internal ipm80f(string dir, string name) {
			// A null or empty directory leaves the name alone as the path.
			b = (dir == null || dir.Length == 0) ? name : Path.Combine(dir, name);
		}

		/// <summary>The directory separator.</summary>
		public static string a() { return Path.DirectorySeparatorChar.ToString(); }

		/// <summary>Creates a new empty temporary file in the directory (the system's if empty).</summary>
		public static ipm80f a(string dir) {
			// Path.GetTempFileName creates the file and picks its name.
			if (dir == null || dir.Length == 0) return new ipm80f(Path.GetTempFileName());
			return a(dir, "ipw", ".tmp");
		}

		/// <summary>Creates a new empty temporary file with the prefix and suffix in the system's directory.</summary>
		public static ipm80f a(string prefix, string suffix) {
			// A missing dot is added, so "tmp" and ".tmp" give the same suffix.
			return a(Path.GetTempPath(), prefix, suffix.StartsWith(".") ? suffix : "." + suffix);
		}

		private static ipm80f a(string dir, string prefix, string suffix) {
			Random r = new Random();
			for (int i = 0; ; i++) {
				string p = Path.Combine(dir, prefix + r.Next(0x7fffffff).ToString("x") + suffix);
				try {
					// CreateNew fails if the name is taken, so another random name is tried.
					new FileStream(p, FileMode.CreateNew).Close();
					return new ipm80f(p);
				} catch (IOException) {
					// Gives up after a hundred or so failures, or at once when the directory is
					// gone, so the loop always ends.
					if (i > 100 || !Directory.Exists(dir)) throw;
				}
			}
		}

		/// <summary>Renames the file; false if it failed.</summary>
		public bool a(ipm80f dest) {
			try {
				File.Move(b, dest.b);
				// The path follows the file only after the move succeeded.
				b = dest.b;
				return true;
			} catch (Exception) {
				return false;
			}
		}

		/// <summary>The names of the files of the directory that the filter accepts.</summary>
		public string[] a(ipm80e filter) {
			string[] names = Directory.GetFiles(b);
			// Ordinal order is the same on every system and culture.
			Array.Sort(names, StringComparer.Ordinal);
			System.Collections.ArrayList list = new System.Collections.ArrayList();
			foreach (string n in names) {
				if (filter == null || filter.bt(this, Path.GetFileName(n))) list.Add(Path.GetFileName(n));
			}
			return (string[])list.ToArray(typeof(string));
		}

		/// <summary>Length of the file.</summary>
		public long c() { return File.Exists(b) ? new FileInfo(b).Length : 0; }

		/// <summary>The full path.</summary>
		public string f() { return Path.GetFullPath(b); }

		/// <summary>Whether the file or directory exists.</summary>
		public bool g() { return File.Exists(b) || Directory.Exists(b); }

		/// <summary>The name, without its directory.</summary>
		public string h() { return Path.GetFileName(b); }

		/// <summary>Deletes the file; false if it failed.</summary>
		public bool i() {
			try {
				// Directory.Delete only removes an empty directory; otherwise it throws and false
				// is returned.
				if (Directory.Exists(b)) Directory.Delete(b); else File.Delete(b);
				// Success is judged by the path no longer existing.
				return !g();
			} catch (Exception) {
				return false;
			}
		}

		public override string ToString() { return b; }
	}
}
