// Stand-in for the IP*Works! Http component (nsoftware.IPWorks.Http): only what test.cs uses, a designer field built on a container, and About.
using System.ComponentModel;

namespace nsoftware.IPWorks
{
	public class Http : Component
	{
		public Http() { }

		public Http(IContainer container) : this() { container?.Add(this); }

		public string About { get; set; } = "Http (stand-in)";
	}
}
