using System.Collections;

namespace nsoftware.core
{
	/// <summary>
	/// Enumerates a list of internal objects, handing out their public wrappers.
	/// </summary>
	internal class ipm80i8 : IEnumerator
	{
		private IEnumerator a;
		private ipm80y b;

		internal ipm80i8(IEnumerator enumerator, ipm80y wrap)
		{
			a = enumerator;
			b = wrap;
		}

		public object Current
		{
			get { return a.Current == null ? null : b(a.Current); }
		}

		public bool MoveNext()
		{
			return a.MoveNext();
		}

		public void Reset()
		{
			a.Reset();
		}
	}
}
