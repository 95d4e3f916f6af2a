/*
 * Opens a file for writing. It truncates the file or appends to it, and other readers may still
 * open the file.
 */
using System.IO;

namespace nsoftware.core.j2cs {
	/// <summary>
	/// Writes a file.
	/// </summary>
	internal class ipm80d : ipm80g {
		internal ipm80d(string path) : this(path, false) {
		}

		internal ipm80d(string path, bool append) : base(new FileStream(path, append ? FileMode.Append : FileMode.Create, FileAccess.Write, FileShare.Read)) {
		}

		internal ipm80d(ipm80f file) : this(file.f()) {
		}
	}
}
