/*
 * Declares building an IEchoConfigurationServiceAgent from a cached server row and a
 * PasswordEncoder.
 */
using PrineMex.IBL.DatabaseCache;
using PrineMex.ISA;
using PrineMex.Utilities.Encryption;

namespace PrineMex.IBL.Echo
{
    public interface IEchoConfigurationServiceAgentFactory
    {
        IEchoConfigurationServiceAgent Create(ITsysASServersCachedRow server, PasswordEncoder credentialEncryption);
    }
}
