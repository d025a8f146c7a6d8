using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain.Lec.Enums;

namespace PrineMex.Domain.Lec
{
    /// <summary>
    /// The members the cloud-link jobs read from the configuration.
    /// </summary>
    public partial class CloudConfiguration
    {
        /// <summary>
        /// The access token is usable while it is set and its validity ends after the database's now.
        /// </summary>
        public bool IsValidToken(DateTime databaseNow) => !string.IsNullOrEmpty(AccessToken) && AccessTokenValidUntil.HasValue && AccessTokenValidUntil.Value > databaseNow;

        [NotMapped]
        public bool CanSyncToCloud => !IsDeleted && Status is CloudConfigurationStatus.Linked or CloudConfigurationStatus.Synced or CloudConfigurationStatus.Syncing;

        [NotMapped]
        public string CloudPath => $"{Region}/{InstallationName}";

        /// <summary>
        /// The property names ICloudConfigurationManager.UpdateMultipleConfigProperties sets (the token under its stored, encrypted form).
        /// </summary>
        public static class CloudConfigurationPropertyName
        {
            public const string AccessToken = nameof(CloudConfiguration.AccessTokenInternal);
            public const string AccessTokenValidUntil = nameof(CloudConfiguration.AccessTokenValidUntil);
            public const string IsDeleted = nameof(CloudConfiguration.IsDeleted);
            public const string DeleteAction = nameof(CloudConfiguration.CloudConfigurationDeleteAction);
            public const string Status = nameof(CloudConfiguration.Status);
        }
    }
}
