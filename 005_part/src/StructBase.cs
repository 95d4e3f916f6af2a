using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace nsoftware.Sys.Internal.Private
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	abstract class StructBase : IDisposable
	{
		internal static int PTR_SIZE = IntPtr.Size;
		internal static int a = 256;
		internal IntPtr b;
		private bool c;

		protected abstract int Size { get; }

		protected StructBase()
		{
			l(Size);
		}

		protected StructBase(bool ownsMemory, IntPtr pointer)
		{
			c = ownsMemory;
			b = pointer;
		}

		protected void l(int size)
		{
			Dispose();
			b = Marshal.AllocHGlobal(size);
			c = true;
			for (int i = 0; i < size; i++) Marshal.WriteByte(b, i, 0);
		}

		public void Dispose()
		{
			if (c && b != IntPtr.Zero) Marshal.FreeHGlobal(b);
			b = IntPtr.Zero;
			c = false;
		}

		~StructBase()
		{
			Dispose();
		}

		public static explicit operator IntPtr(StructBase s)
		{
			return s == null ? IntPtr.Zero : s.b;
		}
	}
}
