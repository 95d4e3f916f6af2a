using System.Security.Cryptography;

namespace nsoftware.core
{
	/// <summary>
	/// MD5.
	/// </summary>
	internal class ipm80cp : MD5
	{
		private HashAlgorithm a = MD5.Create();

		public ipm80cp()
		{
			HashSizeValue = 128;
		}

		public override void Initialize() { a.Initialize(); }

		protected override void HashCore(byte[] array, int ibStart, int cbSize) { a.TransformBlock(array, ibStart, cbSize, null, 0); }

		/// <summary>The name Mono maps to the OID of the signatures' DigestInfo.</summary>
		public override string ToString() { return "MD5"; }

		protected override byte[] HashFinal() { a.TransformFinalBlock(new byte[0], 0, 0); return a.Hash; }
	}
}
