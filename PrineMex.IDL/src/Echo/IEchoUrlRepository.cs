/*
 * Declares one lookup of an EchoUrl by URL, without the shared repository contract.
 */
using PrineMex.Domain.Echo;
using Ralvorix.EF.Toolkit;

namespace PrineMex.IDL.Echo
{
	public interface IEchoUrlRepository
	{
		EchoUrl GetEchoUrlByUrl(string url, IDbContext context);
	}
}
