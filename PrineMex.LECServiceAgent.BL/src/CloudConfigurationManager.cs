/*
 * Gives callers the stored cloud configuration and applies several of its properties at once.
 * Property changes go to the repository first and then to the local installation notification
 * manager with the same context, while each read opens its own short-lived database context.
 */
using System;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Configuration;
using PrineMex.Domain.Lec;
using PrineMex.IBL;
using PrineMex.IDL.Configuration;
using PrineMex.IDL.Lec;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using Microsoft.Extensions.DependencyInjection;

namespace PrineMex.LECServiceAgent.BL
{
    public class CloudConfigurationManager : ICloudConfigurationManager
    {
        private readonly ICloudConfigurationRepository _remoteConfigurationRepository;
        private readonly ILocalInstallationNotificationManager _localInstallationNotificationManager;
        private readonly IDbContextFactory _dbContextFactory;


        /// <summary>
        /// Both collaborators are resolved with GetRequiredService, so a missing registration
        /// throws during construction; dbContextFactory is stored as passed.
        /// </summary>
        public CloudConfigurationManager(IServiceProvider serviceProvider, IDbContextFactory dbContextFactory)
        {
            _dbContextFactory = dbContextFactory;
            
            _remoteConfigurationRepository = serviceProvider.GetRequiredService<ICloudConfigurationRepository>();
            _localInstallationNotificationManager = serviceProvider.GetRequiredService<ILocalInstallationNotificationManager>();
        }

        public void UpdateMultipleConfigProperties(CloudConfiguration cloudConfig, System.Collections.Generic.Dictionary<string, object> properties, IDbContext context)
        {
            // The repository and the notification manager receive the same context and property
            // dictionary, the repository first.
            _remoteConfigurationRepository.UpdateMultipleConfigProperties(cloudConfig, properties, context);
            _localInstallationNotificationManager.AddOrRemoveLocalInstallationNotifications(cloudConfig, properties, context);
        }

        public bool IsCloudConnectionEstablished()
        {
            using (var dbContext = _dbContextFactory.Create())
            {
                // A connection counts as established exactly when the repository returns a
                // configuration for an empty server name.
                return _remoteConfigurationRepository.GetCloudConfiguration(dbContext, string.Empty) is not null;
            }
        }

        public CloudConfiguration GetCloudConfiguration()
        {
            using (var dbContext = _dbContextFactory.Create())
            {
                return _remoteConfigurationRepository.GetCloudConfiguration(dbContext, string.Empty);
            }
        }
    }
}
