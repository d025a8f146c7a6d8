/*
 * Contract that takes EchoIniInfo settings and has a separate, parameterless Save call.
 */
using Ralvorix.Echo.Server.Domain.Model;

namespace Ralvorix.Echo.Client.IBL
{
	public interface IIniFileManager
	{
		void SaveEchoSettings(EchoIniInfo settings);
		void Save();
	}
}
