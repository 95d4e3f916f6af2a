using System;
using System.Collections;
using System.ComponentModel;
using System.Net;

namespace nsoftware.Sys.Internal.Private
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	class nsoftware1Systema3
	{
		internal static object a(object adapter)
		{
			Hashtable h = new Hashtable();
			ArrayList list = new ArrayList();
			byte[] mac;
			nsoftware1Systeme info = adapter as nsoftware1Systeme;
			if (info != null)
			{
				h["Name"] = info.Name();
				h["Description"] = info.Description();
				h["Index"] = info.Index();
				mac = info.Address();
				for (nsoftware1Systemv v = info.IpAddressList(); v != null; v = v.a())
				{
					if (v.c().a().Length > 0) list.Add(v.c().a());
				}
			}
			else
			{
				AdapterAddresses aa = (AdapterAddresses)adapter;
				h["Name"] = aa.AdapterName();
				h["Description"] = aa.Description();
				h["FriendlyName"] = aa.FriendlyName();
				h["Index"] = aa.IfIndex();
				h["Status"] = aa.OperStatus();
				mac = aa.PhysicalAddress();
				Array.Resize(ref mac, Math.Min(8, aa.PhysicalAddressLength()));
				for (UnicastAddress u = aa.FirstUnicastAddress(); u != null; u = u.Next())
				{
					IPAddress ip = u.Address();
					if (ip != null) list.Add(ip.ToString());
				}
			}
			h["PhysicalAddress"] = BitConverter.ToString(mac);
			h["Addresses"] = list;
			return h;
		}
	}
}
