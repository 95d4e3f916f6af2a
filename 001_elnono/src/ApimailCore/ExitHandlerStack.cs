/*
 * Keeps a process-wide stack of EventHandler callbacks and runs them when the application domain
 * unloads or the process exits. The static constructor creates the single Instance, and the
 * private constructor subscribes OnExit to both events. RegisterHandler pushes under the shared
 * syncRoot lock, and OnExit invokes each registered handler under the same lock, newest first.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Security;
using System.Threading;

namespace ApimailCore
{
	internal class ExitHandlerStack : Stack
	{
		[SecuritySafeCritical]
		internal void RegisterHandler(EventHandler handler)
		{
			bool flag = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				RuntimeHelpers.PrepareConstrainedRegions();
				// Enter with a ref flag lets the finally release the lock only if it was actually
				// taken.
				Monitor.Enter(ExitHandlerStack.syncRoot, ref flag);
				RuntimeHelpers.PrepareDelegate(handler);
				base.Push(handler);
			}
			finally
			{
				if (flag)
				{
					Monitor.Exit(ExitHandlerStack.syncRoot);
				}
			}
		}

		[SecurityCritical]
		static ExitHandlerStack()
		{
			// syncRoot is assigned before Instance, so the lock object exists before any caller
			// can reach Instance.
			ExitHandlerStack.syncRoot = new object();
			ExitHandlerStack.Instance = new ExitHandlerStack();
		}

		[SecuritySafeCritical]
		private ExitHandlerStack()
		{
			EventHandler eventHandler = new EventHandler(this.OnExit);
			AppDomain.CurrentDomain.DomainUnload += eventHandler;
			AppDomain.CurrentDomain.ProcessExit += eventHandler;
		}

		[PrePrepareMethod]
		[SecurityCritical]
		private void OnExit(object sender, EventArgs e)
		{
			bool flag = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				RuntimeHelpers.PrepareConstrainedRegions();
				Monitor.Enter(ExitHandlerStack.syncRoot, ref flag);
				IEnumerator enumerator = base.GetEnumerator();
				try
				{
					// A handler that throws ends the loop, and handlers are never popped, so they
					// stay registered.
					while (enumerator.MoveNext())
					{
						((EventHandler)enumerator.Current)(sender, e);
					}
				}
				finally
				{
					IDisposable disposable;
					if ((disposable = (enumerator as IDisposable)) != null)
					{
						disposable.Dispose();
					}
				}
			}
			finally
			{
				if (flag)
				{
					Monitor.Exit(ExitHandlerStack.syncRoot);
				}
			}
		}

		private static object syncRoot;

		internal static ExitHandlerStack Instance;
	}
}
