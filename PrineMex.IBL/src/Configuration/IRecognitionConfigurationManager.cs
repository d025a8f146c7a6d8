/*
 * Declares recognition configuration access: a parameterless check and a context-based check
 * returning bool, asynchronous retrieval, removal and an update. It also covers saving
 * internet-access state and reading two DateTime values by environment.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Configuration;
using PrineMex.Domain.Enums;
using System;
using System.Threading.Tasks;

namespace PrineMex.IBL.Configuration
{
    /// <summary>
    /// Opts the interface out of CLS compliance checking.
    /// </summary>
    [System.CLSCompliant(false)]
    public interface IRecognitionConfigurationManager
    {
        bool IsAssetRecognitionEnabledForThisServer();
        bool IsInOfflineCooldown(IDbContext context);
        /// <summary>
        /// Both asynchronous getters take the same environment and context arguments and return the
        /// same type, so their signatures differ only in name.
        /// </summary>
        Task<RecognitionConfiguration> GetRecognitionConfigurationIfEnabled(ConfigurationEnvironment environment, IDbContext context);
        void RemoveRecognitionConfiguration(RecognitionConfiguration config, IDbContext context);
        void SaveHasInternetAccess(RecognitionConfiguration recognitionConfiguration, IDbContext context);
        void SaveHasNoInternetAccess(RecognitionConfiguration recognitionConfiguration, IDbContext context);
        /// <summary>
        /// Records no internet access from an environment alone, without a configuration object.
        /// </summary>
        void SaveHasNoInternetAccess(ConfigurationEnvironment environment, IDbContext context);
        DateTime GetLastCatalogBrandModelOsUpdate(ConfigurationEnvironment environment);
        DateTime GetLastCatalogSoftwareUpdate(ConfigurationEnvironment environment);
        void UpdateRecognitionConfiguration(RecognitionConfiguration recognitionConfig);
        Task<RecognitionConfiguration> GetRecognitionConfiguration(ConfigurationEnvironment environment, IDbContext context);
    }
}
