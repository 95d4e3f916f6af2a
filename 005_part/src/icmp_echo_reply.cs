/*
 * Holds one echo reply's address, status, round-trip time and reply data, with embedded IP option
 * values.
 */
using System;
using System.ComponentModel;

namespace nsoftware.Sys.Internal.Public
{

    [EditorBrowsable(EditorBrowsableState.Never)]
    public struct icmp_echo_reply 
	{ 
		public Int32 Address; 
		public Int32 Status; 
		public Int32 RoundTripTime; 
		public Int16 DataSize; 
		public Int16 Reserved; 
		public IntPtr Data; 
		public ip_option_information Options; 
	} 

}//namespace
