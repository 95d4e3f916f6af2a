/*
 * Computes digests with two engines, held in the sha1 and md5 fields, either in one call or
 * incrementally. For incremental use, start an engine (c() or a()), feed it chunks, then finalize
 * it once with d() or b(). MD5 is refused whenever ipm80h4.q is set.
 */
using System.Security.Cryptography;

namespace nsoftware.core
{
	/// <summary>
	/// Computes SHA-1 and MD5 digests, either at once or incrementally side by side.
	/// </summary>
	internal class ipm80ce
	{
		private ipm80c0 sha1 = null;
		private ipm80cp md5 = null;

		/// <summary>
		/// One-shot digest with the md5 engine. It throws before any hashing if ipm80h4.q is set.
		/// </summary>
		public static byte[] b(byte[] data)
		{
			if (ipm80h4.q)
			{
				throw new CryptographicException("Hash algorithm \"MD5\" is not supported in FIPS compliance mode.");
			}
			byte[] hash = new ipm80cp().ComputeHash(data);
			return hash;
		}

		public static byte[] a(byte[] data)
		{
			byte[] hash = new ipm80c0().ComputeHash(data);
			return hash;
		}

		/// <summary>
		/// Must run before any sha1 feed or d(), because those methods dereference the field
		/// without a null check.
		/// </summary>
		public void c()
		{
			this.sha1 = new ipm80c0();
		}

		public void a()
		{
			if (ipm80h4.q)
			{
				throw new CryptographicException("Hash algorithm \"MD5\" is not supported in FIPS compliance mode.");
			}
			this.md5 = new ipm80cp();
		}

		public void c(byte[] data)
		{
			this.sha1.TransformBlock(data, 0, data.Length, data, 0);
		}

		/// <summary>
		/// Silently does nothing when a() was never called or threw, so callers can feed both
		/// engines unconditionally.
		/// </summary>
		public void d(byte[] data)
		{
			if (this.md5 != null)
			{
				this.md5.TransformBlock(data, 0, data.Length, data, 0);
			}
		}

		public void a(byte[] data, int offset, int length)
		{
			this.sha1.TransformBlock(data, offset, length, data, 0);
		}

		public void b(byte[] data, int offset, int length)
		{
			if (this.md5 != null)
			{
				this.md5.TransformBlock(data, offset, length, data, 0);
			}
		}

		/// <summary>
		/// Flushes with an empty final block and returns the accumulated digest; the engine is not
		/// recreated here.
		/// </summary>
		public byte[] d()
		{
			byte[] empty = new byte[0];
			this.sha1.TransformFinalBlock(empty, 0, 0);
			return this.sha1.Hash;
		}

		/// <summary>
		/// Returns null rather than throwing when the md5 engine was never started.
		/// </summary>
		public byte[] b()
		{
			if (this.md5 != null)
			{
				byte[] empty = new byte[0];
				this.md5.TransformFinalBlock(empty, 0, 0);
				return this.md5.Hash;
			}
			else
			{
				return null;
			}
		}
	}
}
