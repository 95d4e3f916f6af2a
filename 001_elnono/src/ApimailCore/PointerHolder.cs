/*
 * Stores the OutputTarget pointer passed to SetOutput, which always returns 0.
 */
namespace ApimailCore
{
	public class PointerHolder
	{
		private unsafe OutputTarget* output;

		public PointerHolder() { }

		public unsafe int SetOutput(OutputTarget* target)
		{
			this.output = target;
			return 0;
		}
	}
}
