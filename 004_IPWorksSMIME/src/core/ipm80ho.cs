/*
 * Wraps one byte array for forward byte searches and copying out sub-ranges.
 */
namespace nsoftware.core
{
	/* package */ 
	internal class ipm80ho
	{

		private byte[] rawBuffer = new byte[0];

		public ipm80ho(byte[] buf)
		{
			rawBuffer = buf;
		}

		public int a(byte ch)
		{
			return a(ch, 0);
		}

		public int a(byte ch, int from)
		{
			int i = from;
			while (i < rawBuffer.Length)
			{
				if (rawBuffer[i] == ch)
				{
					return i;
				}
				i++;
			}
			return -1;
		}

		public byte[] a(int start)
		{
			return a(start, rawBuffer.Length);
		}

		/// <summary>
		/// Copies the half-open range start to end-1 into a new array; an end below start gives a
		/// negative size and throws.
		/// </summary>
		public byte[] a(int start, int end)
		{
			byte[] retVal = new byte[end - start];
			int i = 0;
			while (i < retVal.Length)
			{
				retVal[i] = rawBuffer[start + i];
				i++;
			}
			return retVal;
		}

	}
}
