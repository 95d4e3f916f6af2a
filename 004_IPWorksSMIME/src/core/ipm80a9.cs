/*
 * Stores the firewall settings: host, port, type, user, password, authorization string and an
 * auto-detect flag. Every setter throws error 211 while the connected flag is set, and that flag
 * changes only through b(bool). Setting the user or the password rebuilds the authorization string
 * by encoding "user:password" with ipm80ap.
 */
namespace nsoftware.core
{

internal class ipm80a9 : ipm80d5
{

	private bool connected = false;

	private string authorization = "";

	private string host = "";

	private string password = "";

	private int port = 0;

	private int firewallType = 0;

	private string user = "";

	private bool autoDetect = false;

	public ipm80a9()
	{
	}

	public string b()
	{
		return authorization;
	}

	public string g()
	{
		return host;
	}

	public string f()
	{
		return password;
	}

	public int e()
	{
		return port;
	}

	public int h()
	{
		return firewallType;
	}

	public string c()
	{
		return user;
	}

	public bool d()
	{
		return autoDetect;
	}

	public void d(string value)
	{
		if (connected)
		{
			throw new ipm80o(211, "Cannot change Firewall Authorization while connected.");
		}
		// A null value is replaced by ipm80fl.it, as in the host and user setters.
		authorization = value != null ? value : ipm80fl.it;
	}

	public void c(string value)
	{
		if (connected)
		{
			throw new ipm80o(211, "Cannot change Firewall Host while connected.");
		}
		host = value != null ? value : ipm80fl.it;
	}

	public void b(string value)
	{
		if (connected)
		{
			throw new ipm80o(211, "Cannot change Firewall Password while connected.");
		}
		password = value;
		UpdateAuthorization();
	}

	public void b(int value)
	{
		if (connected)
		{
			throw new ipm80o(211, "Cannot change Firewall Port while connected.");
		}
		port = value;
	}

	public void a(int value)
	{
		if (connected)
		{
			throw new ipm80o(211, "Cannot change Firewall Type while connected.");
		}
		firewallType = value;
		// The port gets a default only if it is still 0. For example, a(1) gives 80 and a(2) gives
		// 1080, but once the port is 80 a later a(2) leaves it at 80.
		if (port == 0)
		{
			port = value == 1 ? 80 : 1080;
		}
	}

	public void a(string value)
	{
		if (connected)
		{
			throw new ipm80o(211, "Cannot change Firewall User while connected.");
		}
		user = value != null ? value : ipm80fl.it;
		UpdateAuthorization();
	}

	public void a(bool value)
	{
		if (connected)
		{
			throw new ipm80o(211, "Cannot change Firewall AutoDetect while connected.");
		}
		autoDetect = value;
	}

	private void UpdateAuthorization()
	{
		// When both credentials are empty, the authorization is cleared instead of encoding a lone
		// ":".
		if (user.Length == 0 && password.Length == 0)
		{
			authorization = ipm80fl.it;
			return;
		}
		ipm80ap encoder = new ipm80ap(null, new object());
		encoder.xc = 1;
		encoder.b(ipm80dl.f(user + ":" + password));
		try
		{
			// An ipm80o thrown by c(2) is ignored, and the authorization is then read from
			// whatever s() returns.
			encoder.c(2);
		}
		catch (ipm80o)
		{
		}
		authorization = ipm80dl.a(encoder.s());
	}

	/// <summary>
	/// This is the connected flag that every setter above checks before changing a value.
	/// </summary>
	public void b(bool value)
	{
		connected = value;
	}

}

}
