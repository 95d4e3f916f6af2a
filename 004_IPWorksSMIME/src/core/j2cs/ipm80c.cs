using System.IO;

namespace nsoftware.core.j2cs {
	/// <summary>
	/// Reads a file.
	/// </summary>
	internal class ipm80c : ipm80g {
		/// <summary>
		/// Others may read the file while it is open, but not write it.
		/// </summary>
		internal ipm80c(string path) : base(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read)) {
		}

		internal ipm80c(ipm80f file) : this(file.f()) {
		}
	}
}
