using System;
using System.Runtime.InteropServices;

namespace Rebex
{
	/// <summary>
	/// The IP Helper API entry point DnsHelper.GetDnsServers (DnsHelper.DnsServers.cs) reads the DNS servers with; Windows only.
	/// </summary>
	internal static class IpHelperApi
	{
		/// <summary>GetNetworkParams: fills the FIXED_INFO block (size asked first with a null buffer); 0 on success.</summary>
		[DllImport("iphlpapi.dll", EntryPoint = "GetNetworkParams")]
		public static extern int GetNetworkParams(IntPtr fixedInfo, ref int size);
	}
}
