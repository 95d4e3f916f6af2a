namespace nsoftware.core.j2cs {
	/// <summary>
	/// Chooses the files of a directory listing by name.
	/// </summary>
	internal interface ipm80e {
		/// <summary>
		/// Return true to keep the name; it holds no directory part.
		/// </summary>
		bool bt(ipm80f directory, string name);
	}
}
