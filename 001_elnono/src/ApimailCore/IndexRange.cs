/*
 * Pairs a start index with an end index as public fields.
 */
namespace ApimailCore
{
	internal class IndexRange
	{
		public int StartIndex;
		public int EndIndex;
	}
}
