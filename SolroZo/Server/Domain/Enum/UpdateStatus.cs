/*
 * Update states; Undefined is zero, matching a value never set.
 */
using System;

namespace Ralvorix.Echo.Server.Domain.Enum
{
	public enum UpdateStatus
	{
		Undefined,
		Running,
		Updating,
		Removing
	}
}
