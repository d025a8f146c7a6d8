/*
 * Stateless static helpers: a blocking ping reporting reply, TTL and round-trip time, a listing of
 * local IPv4 addresses, a round-trip-time text suffix and a check for two fixed addresses.
 */
using Ralvorix.PassiveScanning.Domain;
using SharpPcap;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace Ralvorix.PassiveScanning.Domain
{
	public static class Network
	{		
		/// <summary>
		/// pingTimeout is in seconds, so the default 2 becomes a 2000 ms wait; any exception, such
		/// as an unparsable address, returns Answer false.
		/// </summary>
		public static PingResult PingOk(string ipstring, int pingTimeout = 2)
		{
			PingResult result = new PingResult();
			using (System.Net.NetworkInformation.Ping pingSender = new System.Net.NetworkInformation.Ping())
			{

				try
				{
					IPAddress address = IPAddress.Parse(ipstring);
					PingReply reply = pingSender.Send(address, pingTimeout * 1000);
					if (reply != null && reply.Status == IPStatus.Success)
					{
						// TTL and round-trip time are only filled when the reply has options, yet
						// Answer is still set true.
						if (reply.Options != null)
						{
							result.TTL = reply.Options.Ttl;
							result.RoundTripTime = reply.RoundtripTime;
						}
						result.Answer = true;
						return result;
					}
				}
				catch
				{
					result.Answer = false;
					return result;
				}
			}
			return result;
		}

		/// <summary>
		/// Keys are IPv4 addresses of up adapters whose description lacks vmware in any letter
		/// case; values are empty. A duplicate address throws in Add, and the catch then returns
		/// what was gathered so far.
		/// </summary>
		public static Dictionary<string, string> GetLocalIPAddresses()
		{
			Dictionary<string, string> adapterIPs = new Dictionary<string, string>();
			try
			{
				foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
				{
					if (adapter.OperationalStatus == OperationalStatus.Up)
					{
						if (adapter.Description.IndexOf("vmware", StringComparison.InvariantCultureIgnoreCase) < 0)
						{
							foreach (UnicastIPAddressInformation uniAddress in adapter.GetIPProperties().UnicastAddresses)
							{
								if (uniAddress.IPv4Mask != null)
								{
									if (uniAddress.Address.AddressFamily == AddressFamily.InterNetwork)
									{
										IPv4AndMask ipAndMask = new IPv4AndMask
										{
											IPv4Address = uniAddress.Address,
											SubnetMask = uniAddress.IPv4Mask
										};
										adapterIPs.Add(ipAndMask.IPv4Address.ToString(), string.Empty);
									}
								}
							}
						}
					}
				}
			}
			catch
			{
			}
			return adapterIPs;
		}		
		
		/// <summary>
		/// Zero gives an empty string; any other value gives the same fixed text.
		/// </summary>
		public static string FormatRTT(long RTT)
		{
			if (RTT == 0)
				return "";
			else
				return string.Format(" (<1 TTR)", RTT.ToString());
		}

		/// <summary>
		/// Plain string equality, so only these exact spellings return true.
		/// </summary>
		public static bool IsExternalIpAddress(string ipAddress)
		{
			if (ipAddress == "0.0.0.0" || ipAddress == "255.255.255.255")
				return true;
			return false;
		}
	}
}
