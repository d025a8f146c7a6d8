/*
 * Asset states numbered from zero, so default(AssetStatus) is Disabled.
 */
using System;

namespace Ralvorix.Echo.Server.Domain.Enum
{
	public enum AssetStatus
	{
		Disabled,
		Enabled,
		Deleted
	}
}
