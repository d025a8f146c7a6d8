/*
 * Trigger kinds; FullScan is zero, so it is the default value.
 */
using System;

namespace Ralvorix.Echo.Server.Domain.Enum
{
	public enum TriggerType
	{
		FullScan,
		PartialScan,
		Event,
		Schedule,
		AfterScan
	}
}
