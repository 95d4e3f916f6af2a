namespace nsoftware.core
{
	/// <summary>
	/// A checksum kept over the bytes given to it.
	/// </summary>
	internal interface ipm80g6
	{
		/// <summary>The checksum so far.</summary>
		long bq();

		/// <summary>Adds a byte.</summary>
		void a(int value);

		/// <summary>Adds bytes of the buffer.</summary>
		void br(byte[] buf, int pos, int len);
	}
}
