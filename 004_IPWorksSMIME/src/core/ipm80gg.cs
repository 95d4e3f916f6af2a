using System;
using System.Collections;
using System.Net;
using System.Threading;

namespace nsoftware.core
{

/// <summary>
/// Small services of the components: waiting while events are served, signalling, the host name, name tables.
/// </summary>
internal class ipm80gg
{

	/// <summary>
	/// Lets the window messages of the calling thread run, then waits the given milliseconds.
	/// </summary>
	public static void a(object sender, int milliseconds)
	{
		if (System.Windows.Forms.Application.MessageLoop)
		{
			System.Windows.Forms.Application.DoEvents();
		}
		Thread.Sleep(milliseconds);
	}

	/// <summary>
	/// Wakes the threads waiting on the object.
	/// </summary>
	public static void a(object waitObject)
	{
		lock (waitObject)
		{
			Monitor.PulseAll(waitObject);
		}
	}

	/// <summary>
	/// The name of this host, fully qualified when known.
	/// </summary>
	public static string a()
	{
		try
		{
			return Dns.GetHostEntry(Dns.GetHostName()).HostName;
		}
		catch (Exception)
		{
			return Environment.MachineName;
		}
	}

	/// <summary>The value of the key in the table, or null.</summary>
	public static object a(IDictionary table, object key)
	{
		return table[key];
	}

	/// <summary>
	/// Records an OID and its short name in the table, both ways.
	/// </summary>
	public static void a(Hashtable table, string oid, string name)
	{
		table[oid] = name;
		table[name] = oid;
	}

}

}
