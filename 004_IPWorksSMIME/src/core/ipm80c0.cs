using System.Security.Cryptography;

namespace nsoftware.core
{
	/// <summary>
	/// SHA-1.
	/// </summary>
	internal class ipm80c0 : SHA1
	{
		private HashAlgorithm a = SHA1.Create();

		public ipm80c0()
		{
			HashSizeValue = 160;
		}

		public override void Initialize() { a.Initialize(); }

		protected override void HashCore(byte[] array, int ibStart, int cbSize) { a.TransformBlock(array, ibStart, cbSize, null, 0); }

		/// <summary>The name Mono maps to the OID of the signatures' DigestInfo.</summary>
		public override string ToString() { return "SHA1"; }

		protected override byte[] HashFinal() { a.TransformFinalBlock(new byte[0], 0, 0); return a.Hash; }
	}
}
