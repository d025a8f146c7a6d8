/*
 * Windows OS categories; Client is zero and so the default value.
 */
using System;

namespace Ralvorix.Echo.Server.Domain.Enum
{
	public enum WindowsOsType
	{
		Client,
		Server,
		Other
	}
}
