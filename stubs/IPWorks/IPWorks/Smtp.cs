// Stand-in for the IP*Works! Smtp component (nsoftware.IPWorks.Smtp): only what test.cs uses, a designer field built on a container, and About.
using System.ComponentModel;

namespace nsoftware.IPWorks
{
	public class Smtp : Component
	{
		public Smtp() { }

		public Smtp(IContainer container) : this() { container?.Add(this); }

		public string About { get; set; } = "Smtp (stand-in)";
	}
}
