using nsoftware.core.j2cs;


namespace nsoftware.core
{
	
	internal 
	class KeyParameters
	{
		public  byte[] Key = null;
		
		public  string Algorithm = "";
		
		public  byte[] Parameters = null;
		public  KeyParameters()
		{
		}
	}
}
