/*
 * Kinds of configuration item; General is zero and thus the default value.
 */
using System;

namespace Ralvorix.Echo.Server.Domain.Enum
{
	public enum ConfigItemType
	{
		General,
		Trigger,
		RegistryKey,
		SerialKey,
		FileInfo,
		Url
	}
}
