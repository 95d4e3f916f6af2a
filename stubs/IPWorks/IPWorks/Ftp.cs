// Stand-in for the IP*Works! Ftp component (nsoftware.IPWorks.Ftp): only what Form1.Designer.cs uses, a designer field built on a container, and About.
using System.ComponentModel;

namespace nsoftware.IPWorks
{
	public class Ftp : Component
	{
		public Ftp() { }

		public Ftp(IContainer container) : this() { container?.Add(this); }

		public string About { get; set; } = "Ftp (stand-in)";
	}
}
