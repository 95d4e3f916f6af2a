/*
 * Reads one node of a suffix list: a Next pointer at offset 0, followed by a suffix field of
 * MaxSuffixLength bytes held in the record.
 */
using System;
using System.ComponentModel;

namespace nsoftware.Sys.Internal.Private
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	class DnsSuffixEntry : nsoftware1Systemba
	{
		private const int MaxSuffixLength = 256;
		internal static int NextOffset = 0;
		internal static int SuffixOffset = (NextOffset + StructBase.PTR_SIZE);
		/// <summary>
		/// With a PTR_SIZE of 8 the suffix starts at 8 and StructSize is 264.
		/// </summary>
		internal static int StructSize = (SuffixOffset + MaxSuffixLength);

		protected override int Size
		{
			get
			{
				return StructSize;
			}
		}


		internal DnsSuffixEntry(bool ownsMemory, IntPtr pointer) : base(ownsMemory, pointer)
		{
		}

		internal DnsSuffixEntry Next()
		{
			// Passes the stored pointer to e to reach the following entry.
			return e(ReadIntPtr(NextOffset));
		}

		internal string Suffix()
		{
			return ReadCString(SuffixOffset, StructBase.a);
		}
	}

}
