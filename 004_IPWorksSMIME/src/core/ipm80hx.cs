/*
 * Holds two byte arrays, a and c, which start null, and a string b, which starts empty, with no
 * behaviour of its own.
 */
using nsoftware.core.j2cs;


namespace nsoftware.core
{
	
	internal 
	class ipm80hx
	{
		public  byte[] a = null;
		
		public  string b = "";
		
		public  byte[] c = null;
		public  ipm80hx()
		{
		}
	}
}
