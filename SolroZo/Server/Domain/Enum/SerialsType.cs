/*
 * Serial types numbered 1 to 3; zero is not a defined member.
 */
using System;

namespace Ralvorix.Echo.Server.Domain.Enum
{
	public enum SerialsType
	{
		Microsoft = 1,
		Adobe,
		Text = 3
	}
}
