/*
 * Builds an immutable set of connection and cloud identity settings once, at construction, from
 * the connection string, scan configuration and cloud configuration. Nothing can change
 * afterwards.
 */
using System;
using PrineMex.Domain.Lec;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.Roundtrip;
using PrineMex.Status;

namespace PrineMex.LECServiceAgent.BL
{
    public class ServiceIntegrationConfiguration : IServiceIntegrationConfiguration
    {
        public ServiceIntegrationConfiguration(string connectionString, PrineMex.BL.IScanConfig scanConfig, CloudConfiguration cloudConfig, Func<DateTime, DateTime> databaseToUtcDateTime)
        {
            if (scanConfig == null) throw new ArgumentNullException(nameof(scanConfig));
            if (cloudConfig == null) throw new ArgumentNullException(nameof(cloudConfig));

            DatabaseConnectionString = connectionString ?? throw new ArgumentNullException(nameof(connectionString));
            // The access token is prefixed as a bearer credential; it is not checked, so a null
            // token yields just "Bearer ".
            GrpcAuthenticationToken = "Bearer " + cloudConfig.AccessToken;
            // Both keys are stored as their string form, so consumers never see the original key
            // type.
            InstallKey = cloudConfig.InstallKey.ToString();
            ClientKey = cloudConfig.ClientKey.ToString();
            LSVersion = scanConfig.ServiceVersion;
            // This converter is stored without a null check, unlike the other inputs.
            DatabaseToUtcDateTime = databaseToUtcDateTime;
        }

        public string DatabaseConnectionString { get; }
        /// <summary>
        /// Always true; no constructor input can change it.
        /// </summary>
        public bool IsSqlExpress { get; } = true;
        public string GrpcAuthenticationToken { get; }
        public string InstallKey { get; }
        public string ClientKey { get; }
        public string LSVersion { get; }
        public Func<DateTime, DateTime> DatabaseToUtcDateTime { get; }
    }
}
