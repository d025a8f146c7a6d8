/*
 * Relay access results; Denied is zero, so an unset value reads as denied.
 */
using System;

namespace Ralvorix.Echo.Server.Domain.Enum
{
	public enum RelayAccessibilty
	{
		Denied,
		Allowed,
		OverrideRequired
	}
}
