/*
 * Reads and updates cloud configuration rows through the shared repository base, mostly by
 * forwarding an entity and the values to change to its update helpers. Lookups can match a
 * scanning server name regardless of case, either through the context or through a raw SQL query.
 * The raw query fills a new CloudConfiguration column by column, so it carries only the columns it
 * maps and defaults for the rest. The link-status and license updates act on the first row found
 * and do nothing when the table is empty.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.Lec;
using PrineMex.Domain.Lec.Enums;
using PrineMex.IDL.Lec;
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace PrineMex.DL.Repositories.Lec
{
    /// <summary>
    /// Repository implementation for managing Ralvorix Cloud configuration data.
    /// </summary>
    public class CloudConfigurationRepository : RepositoryBase<CloudConfiguration>, ICloudConfigurationRepository
    {
        public CloudConfigurationRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        /// <summary>
        /// Writes only the retry count; the byte type bounds it to 0–255.
        /// </summary>
        public void UpdateInitialPushRetries(CloudConfiguration cloudConfig, byte timesRetried, IDbContext context)
        {
            UpdateProperty(cloudConfig, t => t.InitialPushRetries, timesRetried, context);
        }

        public void UpdateFeedbackMessage(CloudConfiguration cloudConfig, string feedbackMessage, IDbContext context)
        {
            UpdateProperty(cloudConfig, t => t.FeedbackMessage, feedbackMessage, context);
        }

        /// <summary>
        /// Passes the string-keyed map of new values to the base helper unchanged, so the same
        /// entity gets all of them in one call.
        /// </summary>
        public void UpdateMultipleConfigProperties(CloudConfiguration cloudConfig, Dictionary<string, object> properties, IDbContext context)
        {
            UpdateMultipleProperties(cloudConfig, properties, context);
        }

        public CloudConfiguration GetCloudConfiguration(IDbContext context, string serverName = "")
        {
            // A null, empty or whitespace name becomes empty, which makes the check below fall
            // through to the unfiltered first row.
            var serverNameLowerCased = string.IsNullOrWhiteSpace(serverName) ? string.Empty : serverName.ToLowerInvariant();

            if (!string.IsNullOrWhiteSpace(serverNameLowerCased))
            {
                // Both sides are lowered, so a request for "Srv01" matches a stored "SRV01".
                return FirstOrDefault(t => t.ScanningServerName.ToLower() == serverNameLowerCased, context);
            }

            return FirstOrDefault(context);
        }

        public async Task<CloudConfiguration> GetPartialCloudConfiguration(string connectionString, string serverName = "")
        {
            var serverNameLowerCased = string.IsNullOrWhiteSpace(serverName) ? string.Empty : serverName.ToLowerInvariant();

            using var conn = new SqlConnection(connectionString);
            conn.Open();

            var sqlQuery = "SELECT ConfigId, CompanyAccessKey, ScanningServerName, ScanningServerMacAddress, FirstGetInitialPushProgress, Status, DisableOldCloudService, TdsConnectionString, ExceedingNodeId, LastLinkCheckWasSuccessful, DigitalLicenseInfo, FeedbackMessage, UseSplittedCloudPushJob FROM CloudConfiguration";
            // The WHERE clause and the parameter below are added under the same test, so the query
            // never names @serverName without a value for it.
            if (!string.IsNullOrWhiteSpace(serverNameLowerCased))
            {
                sqlQuery += " WHERE LOWER(ScanningServerName) = @serverName";
            }

            using var command = new SqlCommand(sqlQuery, conn);
            if (!string.IsNullOrWhiteSpace(serverNameLowerCased))
            {
                command.Parameters.AddWithValue("@serverName", serverNameLowerCased);
            }

            // SingleResult asks for one result set only, and just its first row is read.
            using var reader = await command.ExecuteReaderAsync(CommandBehavior.SingleResult);

            // If no row matches, this empty instance is returned rather than null.
            var cloudConfiguration = new CloudConfiguration();
            if (reader.Read())
            {
                // Each column index, from last to first, is passed with its name to all of the
                // mappers below.
                for (int i = reader.FieldCount - 1; i >= 0; i--)
                {
                    var name = reader.GetName(i); // Get the column name
                    reader.MapStringReader(i, cloudConfiguration, t => t.ConfigId, name); // Map the columns that exists in the database
                    reader.MapStringReader(i, cloudConfiguration, t => t.CompanyAccessKey, name); // Other columns will be null or have default values then.
                    reader.MapStringReader(i, cloudConfiguration, t => t.ScanningServerName, name);
                    reader.MapStringReader(i, cloudConfiguration, t => t.ScanningServerMacAddress, name);
                    reader.MapDateTimeReader(i, cloudConfiguration, t => t.FirstGetInitialPushProgress, name);
                    reader.MapEnumReader(i, cloudConfiguration, t => t.Status, name);
                    reader.MapBooleanReader(i, cloudConfiguration, t => t.DisableOldCloudService, name);
                    reader.MapStringReader(i, cloudConfiguration, t => t.TdsConnectionString, name);
                    reader.MapStringReader(i, cloudConfiguration, t => t.ExceedingNodeId, name);
                    reader.MapBooleanReader(i, cloudConfiguration, t => t.LastLinkCheckWasSuccessful, name);
                    reader.MapBooleanReader(i, cloudConfiguration, t => t.UseSplittedCloudPushJob, name);
                }
            }

            return cloudConfiguration;
        }

        public string? GetCloudConfigServerName(IDbContext context)
        {
            // Returns null when no configuration row exists; otherwise it returns the first row's
            // server name, without any server filter.
            var config = FirstOrDefault(context);

            return config?.ScanningServerName;
        }

        public void UpdateFirstTimeFinalizeInitialPush(CloudConfiguration cloudConfig, DateTime firstGetInitialPushProgress, IDbContext context)
        {
            UpdateProperty(cloudConfig, t => t.FirstGetInitialPushProgress, firstGetInitialPushProgress, context);
        }

        /// <summary>
        /// Only the first row is updated and saved; with no row, the call does nothing.
        /// </summary>
        public void UpdateCloudLinkStatusInDatabase(bool result, IDbContext context)
        {
            var config = FirstOrDefault(context);

            if (config is not null)
            {
                config.LastLinkCheckWasSuccessful = result;
                UpdateAndSave(config, context);
            }
        }

        /// <summary>
        /// Stores the encoded license on the first row as given and saves it; nothing happens when
        /// the table is empty.
        /// </summary>
        public void UpdateDigitalLicenseInDatabase(string encodedDigitalLicense, IDbContext context)
        {
            var config = FirstOrDefault(context);

            if (config is not null)
            {
                config.DigitalLicenseInfo = encodedDigitalLicense;
                UpdateAndSave(config, context);
            }
        }
    }
}
