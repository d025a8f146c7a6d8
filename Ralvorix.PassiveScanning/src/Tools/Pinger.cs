/*
 * Pings every address of each range prefix with a 100 ms timeout, starting all 256 pings at once
 * and awaiting them together.
 */
using System.Net.NetworkInformation;

namespace Ralvorix.PassiveScanning.Tools;

public static class Pinger
{
	public static void Sweep(Dictionary<string, string> range24List)
	{
		// Only the dictionary keys are used, as the range prefixes.
		foreach (var _ in range24List)
			PingArpSweep(_.Key);
	}

	public static async Task PingArpSweep(string range)
	{
		var pingTasks = new List<Task<PingReply>>();
		for (var i = 0; i <= 255; i++)
		{
			string ip = range + i;
			var ping = new Ping();
			var task = PingAndUpdateAsync(ping, ip);
			pingTasks.Add(task);
		}

		await Task.WhenAll(pingTasks);
	}

	public static async Task<PingReply> PingAndUpdateAsync(Ping ping, string ip)
	{
		var pingReply = await ping.SendPingAsync(ip, 100);
		return pingReply;
	}
}
