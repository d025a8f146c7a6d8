/*
 * Request parameter names; member order fixes each numeric value, with Action zero.
 */
using System;

namespace Ralvorix.Echo.Server.Domain.Enum
{
	public enum RequestParam
	{
		Action,
		AgentKey,
		AssetId,
		ClientVersion,
		Status,
		OperatingSystem
	}
}
