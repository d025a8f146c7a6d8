/*
 * OS families numbered from 1, so the default zero matches no member.
 */
using System;

namespace Ralvorix.Echo.Server.Domain.Enum
{
	public enum OperatingSystemFamily
	{
		Windows = 1,
		Mac,
		Linux = 3
	}
}
