/*
 * Supplies the relay credential currently in effect, on each request.
 */
using PrineMex.Domain.Echo;

namespace PrineMex.ISA
{
	public interface IRelayCredentialProvider
	{
		RelayCredential GetCurrent();
	}
}
