/*
 * Schedule run modes numbered from zero; the default value is Once.
 */
using System;

namespace Ralvorix.Echo.Server.Domain.Enum
{
	public enum ExecutionMode
	{
		Once,
		Interval,
		Daily,
		Weekly,
		Monthly
	}
}
