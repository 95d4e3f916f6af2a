// Stand-in for the IP*Works! Pop component (nsoftware.IPWorks.Pop): only what test.cs uses, a designer field built on a container, and About.
using System.ComponentModel;

namespace nsoftware.IPWorks
{
	public class Pop : Component
	{
		public Pop() { }

		public Pop(IContainer container) : this() { container?.Add(this); }

		public string About { get; set; } = "Pop (stand-in)";
	}
}
