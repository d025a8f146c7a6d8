/*
 * Update items numbered 1 to 3; the default zero matches no member.
 */
using System;

namespace Ralvorix.Echo.Server.Domain.Enum
{
	public enum UpdateItem
	{
		Enabled = 1,
		Deleted,
		Group = 3
	}
}
