/*
 * Holds four single-byte IP settings and an unmanaged pointer to option data; icmp_echo_reply
 * embeds it by value.
 */
using System;
using System.ComponentModel;

namespace nsoftware.Sys.Internal.Public
{

    [EditorBrowsable(EditorBrowsableState.Never)]
    public struct ip_option_information 
	{ 
		public Byte Ttl; 
		public Byte Tos; 
		public Byte Flags; 
		public Byte OptionsSize; 
		public IntPtr OptionsData; 
	} 

}//namespace
