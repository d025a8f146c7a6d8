/*
 * Declares building an IEchoRelayConfigManager from a cached server row and a PasswordEncoder, and
 * the result must be disposed.
 */
using PrineMex.IBL.DatabaseCache;
using PrineMex.Utilities.Encryption;

namespace PrineMex.IBL.Echo
{
    public interface IEchoRelayConfigManagerFactory
    {
        IEchoRelayConfigManager Create(ITsysASServersCachedRow server, PasswordEncoder credentialEncryption);
    }
}
