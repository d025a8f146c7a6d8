/*
 * Carries one CaptureDetails through an event; the constructor stores it and Device exposes it
 * read-only.
 */
using System;

namespace Ralvorix.PassiveScanning.Domain
{
    public class NewDeviceEventArgs : EventArgs
	{
		private readonly CaptureDetails device;
		
		public NewDeviceEventArgs(CaptureDetails device)
		{
			this.device = device;
		}

		public CaptureDetails Device => device;
	}
}
