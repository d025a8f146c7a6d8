/*
 * File kinds used in requests; Scan is zero and the default value.
 */
using System;

namespace Ralvorix.Echo.Server.Domain.Enum
{
	public enum RequestFile
	{
		Scan,
		Installer,
		Config
	}
}
