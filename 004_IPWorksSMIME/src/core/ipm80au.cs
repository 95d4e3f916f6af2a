using System.Threading;

namespace nsoftware.core
{

/// <summary>
/// Engines that run work on threads of their own: the thread serving the running action, how long
/// to wait for it, and whether the calls block until it ends.
/// </summary>
internal class ipm80au : ipm80h4
{

	/// <summary>The thread of the running action, if any.</summary>
	protected internal Thread h;

	/// <summary>Seconds to wait for a thread; 0 waits as long as it takes.</summary>
	protected internal int e = 0;

	private bool blocking = true;

	public ipm80au(object context) : base(context)
	{
	}

	/// <summary>Waits for the thread to end, within the timeout.</summary>
	public void a(Thread thread)
	{
		if (thread == null || thread == Thread.CurrentThread) return;
		if (e > 0)
		{
			if (!thread.Join(e * 1000)) throw new ipm80o(201, "Timeout while waiting for the running action.");
		}
		else
		{
			thread.Join();
		}
	}

	/// <summary>Whether calls wait for their action to end.</summary>
	public void v(bool block)
	{
		blocking = block;
	}

	public bool v()
	{
		return blocking;
	}

}

}
