/*
 * Request actions; NoAction is zero, so an unset value means no action.
 */
using System;

namespace Ralvorix.Echo.Server.Domain.Enum
{
	public enum RequestAction
	{
		NoAction,
		Hello,
		InvalidAction,
		AssetStatus,
		ScanData,
		Update,
		Config,
		FetchData,
		GeneralConfig,
		GroupConfig
	}
}
