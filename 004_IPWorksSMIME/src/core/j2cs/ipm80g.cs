using System.IO;
using nsoftware.core.j2cs;

namespace nsoftware.core.j2cs {
	/// <summary>
	/// Realizes a Stream on top of a System.IO.Stream.
	/// </summary>
	internal class ipm80g {
		protected internal Stream wi;
		
		/// <summary>
		/// Constructs a InputStream from the given Stream.
		/// </summary>
		internal ipm80g(Stream st) {
			this.wi = st;
		}
		
		/// <summary>
		/// Constructs a default InputStream, using memory as storage.
		/// </summary>
		internal ipm80g() : this(new MemoryStream()) {
		}
		
		
		/// <summary>
		/// Converts this stream to a Stream.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName()]
		public static Stream a(ipm80g is_) {
			return (is_ != null) ? is_.wi : null;
		}
		
		
		/// <summary>
		/// Converts a stream to a InputStream.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName()]
		public static ipm80g a(Stream is_) {
			return (is_ == null) ? null : new ipm80g(is_);
		}
		

		public virtual bool ac() { return wi.CanSeek; }
		
		/// <summary>
		/// Remaining bytes are masked to the low 28 bits so the int cast is never negative:
		/// 300,000,000 remaining gives 31,564,544. Reading Length needs a seekable stream.
		/// </summary>
		public virtual int b3() { return (int) (wi.Length - wi.Position & 268435455L); }
		
		public virtual long b4(long param)  { return wi.Seek(param, SeekOrigin.Current); }
		
		public virtual int cw() { return wi.ReadByte(); }
		
		public virtual int a0(byte[] b) { return cx(b, 0, b.Length); }
		
		public virtual int cx(byte[] b, int o, int len) {
			int y = wi.Read(b, o, len);
			// Stream.Read signals the end with 0, and this maps it to -1, so a zero-length request
			// also returns -1.
			return (y == 0) ? -1 : y;
		}
		
		public virtual void dx(int b) { wi.WriteByte((byte) b); }
		
		public virtual void a(long b) { wi.WriteByte((byte) b); }
		
		public virtual void b(char b) { wi.WriteByte((byte) b); }
		
		public virtual void dz(byte[] b, int o, int len) { wi.Write(b, o, len); }
		
		public virtual void dy(byte[] b) { dz(b, 0, b.Length); }
		
		/// <summary>
		/// Null unless backed by a MemoryStream. The array holds the whole contents regardless of
		/// the current position.
		/// </summary>
		public virtual byte[] h() { return (wi is MemoryStream) ? ((MemoryStream) wi).ToArray() : null; }
		
		public virtual void d0() {
			if (wi != null) wi.Close();
		}
		
		public virtual void b7() {
			wi.Flush();
		}
	}
}
