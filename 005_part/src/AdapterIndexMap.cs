/*
 * Reads one adapter index record that sits inside another buffer: a 32-bit Index at offset 0, then
 * a 256-byte name field.
 */
using System.ComponentModel;
using System;

namespace nsoftware.Sys.Internal.Private
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	class AdapterIndexMap : nsoftware1Systemba
	{
		internal static int IndexOffset = 0;
		internal static int NameOffset = (IndexOffset + 4);
		internal static int StructSize = (NameOffset + 256);

		protected override int Size
		{
			get
			{
				return StructSize;
			}
		}

		internal AdapterIndexMap(bool ownsMemory, IntPtr pointer) : base(ownsMemory, pointer)
		{
		}


		internal int Index()
		{
			return ReadInt32(IndexOffset);
		}

		internal string Name()
		{
			// The string read is bounded by StructSize - NameOffset, which is 256 bytes, so it
			// stays inside this record.
			return ReadCString(NameOffset, StructSize - NameOffset, false);
		}
	}

}
