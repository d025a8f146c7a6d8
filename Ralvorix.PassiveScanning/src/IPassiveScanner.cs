/*
 * Starts capture on the named interfaces with a DNS refresh interval and a MAC address filter,
 * then reports devices through NewDeviceFound until StopListening is called.
 */
using Ralvorix.PassiveScanning.Domain;
using System;
using System.Collections.Generic;

namespace Ralvorix.PassiveScanning;

public interface IPassiveScanner
{
	List<String> NetworkMessages { get; }
	void Listen(int dnsRefreshIntervalInMinutes, List<String> networkInterfaces, Func<string, bool> macAddressFilter);
	void StopListening();
	void LogCaptureStatistics();
	event EventHandler<NewDeviceEventArgs> NewDeviceFound;
}
