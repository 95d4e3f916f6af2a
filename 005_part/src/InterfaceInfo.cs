/*
 * Fills its buffer through GetInterfaceInfo and exposes the result as AdapterIndexMap views. The
 * buffer starts with a 32-bit adapter count, followed by index maps of equal size laid end to end.
 * The constructor creates one view per entry, each pointing into this same buffer.
 */
using nsoftware.Sys.Internal.Public;
using System;
using System.ComponentModel;

namespace nsoftware.Sys.Internal.Private
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	class InterfaceInfo : nsoftware1Systemba
	{
		private AdapterIndexMap[] adapters = new AdapterIndexMap[0];
		internal static int NumAdaptersOffset = 0;
		internal static int AdapterOffset = (NumAdaptersOffset + 4);
		internal static int StructSize = (AdapterOffset + AdapterIndexMap.StructSize);

		protected override int Size
		{
			get
			{
				return StructSize;
			}
		}


		internal InterfaceInfo()
		{
			int size = StructSize;
			int num = IpHelper.GetInterfaceInfo(((StructBase)this).b, ref size);
			// On 122, the size written back is passed to l and the call is retried once; any
			// status still nonzero throws.
			if (num == 122)
			{
				l(size);
				num = IpHelper.GetInterfaceInfo(((StructBase)this).b, ref size);
			}
			if (num != 0)
			{
				throw new CSystemException(num);
			}
			// The count at offset 0 sets the array length; a count of zero gives an empty array
			// and no views.
			adapters = new AdapterIndexMap[ReadInt32(NumAdaptersOffset)];
			long firstAdapter = ((StructBase)this).b.ToInt64() + AdapterOffset;
			for (int i = 0; i < adapters.Length; i++)
			{
				// Entry i lies at AdapterOffset + i * AdapterIndexMap.StructSize. With 260-byte
				// maps, entry 2 is at byte 4 + 520 = 524. Each view is created with ownsMemory
				// false.
				IntPtr pointer = new IntPtr(firstAdapter + i * AdapterIndexMap.StructSize);
				adapters[i] = new AdapterIndexMap(false, pointer);
				adapters[i].Name();
			}
		}

		internal int Count()
		{
			return adapters.Length;
		}

		internal AdapterIndexMap[] Adapters()
		{
			// Returns the internal array itself, not a copy.
			return adapters;
		}
	}

}
