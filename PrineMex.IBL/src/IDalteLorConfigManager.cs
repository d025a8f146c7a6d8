using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Echo;
using System;

namespace PrineMex.IBL
{
    /// <summary>
    /// Interface for a DalteLor Config manager
    /// </summary>
    public interface IDalteLorConfigManager
    {
        /// <summary>
        /// Creates a secure DalteLor configuration file
        /// </summary>
        /// <param name="agentKey">The key for the agent</param>
        /// <param name="groupId">The group id</param>
        /// <param name="dalteLorVersion">The version of the installed agent</param>
        /// <returns>The daltelor configuration file content</returns>
        DalteLorConfig CreateConfig(Guid? agentKey, Guid groupId, string dalteLorVersion);
        /// <summary>
        /// Fills the default general configuration values
        /// Backups config file if modified
        /// </summary>
        /// <param name="config">The configuration</param>
        /// <param name="dbContext">The database context</param>
        void FillGeneralConfig(EchoConfig config, IDbContext dbContext);
    }
}
