/*
 * Flags 1, 2 and 4; All = 7 is their union and None is 0.
 */
using System;
using System.Runtime.InteropServices;

namespace Rebex.Net
{
	[ComVisible(false)]
	[Flags]
	public enum DeliveryStatusNotificationConditions
	{
		None = 0,
		Success = 1,
		Failure = 2,
		Delay = 4,
		All = 7
	}
}
