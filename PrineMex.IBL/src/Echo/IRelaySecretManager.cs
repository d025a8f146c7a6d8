/*
 * Declares setting a relay secret through an IDbContext and reading it back without one.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Echo;

namespace PrineMex.IBL.Echo
{
    public interface IRelaySecretManager
    {
        void SetSecret(EchoRelayConfig config, string secret, IDbContext context);
        string GetSecret(EchoRelayConfig config);
    }
}
