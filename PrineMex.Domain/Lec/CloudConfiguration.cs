/*
 * Settings and credentials of a cloud link configuration. The client key, install key, refresh
 * token and access token each live in two fields, a plain value and an encrypted text, and setting
 * either property recomputes the other through one DataEncryption instance shared by all objects.
 * Encryption and decryption errors are logged with the configuration id and swallowed, so these
 * setters do not throw for them. Everything else is plain state with no checks.
 */
using PrineMex.Utilities.Encryption;
using PrineMex.Utilities.Logging;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.InteropServices;
using PrineMex.Domain.Lec.Enums;

namespace PrineMex.Domain.Lec
{
    [ComVisible(false)]
    public partial class CloudConfiguration
    {
        /// <summary>
        /// Static, so every instance encrypts and decrypts through the same object.
        /// </summary>
        private readonly static DataEncryption Encryption = new DataEncryption();

        /// <summary>
        /// Each plain field below is paired with an Internal field holding its encrypted text, and
        /// the property setters keep each pair in step.
        /// </summary>
        private Guid? _clientKey;
        private string _clientKeyInternal;

        private Guid? _installKey;
        private string _installKeyInternal;

        private string _refreshToken;
        private string _refreshTokenInternal;

        private string _accessToken;
        private string _accessTokenInternal;

        public int CloudConfigurationId { get; set; }

        /// <summary>
        /// A nullable flag kept separately from the non-nullable IsPushToCloudEnabled; neither is
        /// derived from the other here.
        /// </summary>
        public bool? EnablePushToCloud { get; set; }

        public bool IsPushToCloudEnabled { get; set; }

        public string ClientName { get; set; }

        public string UserName { get; set; }

        public string ScanningServerName { get; set; }

        public string UserDomain { get; set; }

        public string FeedbackMessage { get; set; }

        /// <summary>
        /// Setting the Guid stores it, then encrypts its ToString text; null clears the encrypted
        /// text. If Encrypt throws, the error is logged and ClientKeyInternal keeps its previous
        /// value, so the pair can disagree.
        /// </summary>
        public Guid? ClientKey
        {
            get
            {
                return _clientKey;
            }
            set
            {
                _clientKey = value;
                try
                {
                    _clientKeyInternal = !_clientKey.HasValue ? null : Encryption.Encrypt(_clientKey.ToString());
                }
                catch (Exception ex)
                {
                    // The id in the message is whatever CloudConfigurationId holds at that moment,
                    // so it is 0 if the id has not been set yet.
                    Utilities.Logging.Logging.Error($"Error encrypting ClientKey for CloudConfiguration {CloudConfigurationId}.", ex);
                }
            }
        }

        /// <summary>
        /// Setting the encrypted text decrypts it back into ClientKey; if decryption throws,
        /// ClientKey keeps its previous value.
        /// </summary>
        public string ClientKeyInternal
        {
            get
            {
                return _clientKeyInternal;
            }
            set
            {
                _clientKeyInternal = value;
                try
                {
                    // Blank text or a decrypted value that is not a GUID gives a null key.
                    _clientKey = string.IsNullOrWhiteSpace(_clientKeyInternal) ? null : Guid.TryParse(Encryption.Decrypt(_clientKeyInternal), out Guid clientKey) ? clientKey : null;
                }
                catch (Exception ex)
                {
                    Utilities.Logging.Logging.Error($"Error decrypting ClientKey for CloudConfiguration {CloudConfigurationId}.", ex);
                }
            }
        }

        /// <summary>
        /// Same pattern as ClientKey: null gives null encrypted text, and otherwise the Guid's text
        /// is encrypted.
        /// </summary>
        public Guid? InstallKey
        {
            get
            {
                return _installKey;
            }
            set
            {
                _installKey = value;
                try
                {
                    _installKeyInternal = !_installKey.HasValue ? null : Encryption.Encrypt(_installKey.ToString());
                }
                catch (Exception ex)
                {
                    Utilities.Logging.Logging.Error($"Error encrypting InstallKey for CloudConfiguration {CloudConfigurationId}.", ex);
                }
            }
        }
        
        public string InstallKeyInternal
        {
            get
            {
                return _installKeyInternal;
            }
            set
            {
                _installKeyInternal = value;
                try
                {
                    // Same rule as ClientKeyInternal; a decryption exception leaves InstallKey at
                    // its previous value.
                    _installKey = string.IsNullOrWhiteSpace(_installKeyInternal) ? null : Guid.TryParse(Encryption.Decrypt(_installKeyInternal), out Guid installKey) ? installKey : null;
                }
                catch (Exception ex)
                {
                    Utilities.Logging.Logging.Error($"Error decrypting InstallKey for CloudConfiguration {CloudConfigurationId}.", ex);
                }
            }
        }
        
        /// <summary>
        /// New instances start Unlinked.
        /// </summary>
        public CloudConfigurationStatus Status { get; set; } = CloudConfigurationStatus.Unlinked;

        /// <summary>
        /// Only null skips encryption here, so an empty token is still passed to Encrypt.
        /// </summary>
        public string RefreshToken
        {
            get
            {
                return _refreshToken;
            }
            set
            {
                _refreshToken = value;
                try
                {
                    _refreshTokenInternal = _refreshToken == null ? null : Encryption.Encrypt(_refreshToken);
                }
                catch (Exception ex)
                {
                    Utilities.Logging.Logging.Error($"Error encrypting RefreshToken for CloudConfiguration {CloudConfigurationId}.", ex);
                }
            }
        }

        /// <summary>
        /// Blank or whitespace text sets RefreshToken to null, while RefreshTokenInternal keeps the
        /// blank text as given.
        /// </summary>
        public string RefreshTokenInternal
        {
            get
            {
                return _refreshTokenInternal;
            }
            set
            {
                _refreshTokenInternal = value;
                try
                {
                    _refreshToken = string.IsNullOrWhiteSpace(_refreshTokenInternal) ? null : Encryption.Decrypt(_refreshTokenInternal);
                }
                catch (Exception ex)
                {
                    Utilities.Logging.Logging.Error($"Error decrypting RefreshToken for CloudConfiguration {CloudConfigurationId}.", ex);
                }
            }
        }

        public string AccessToken
        {
            get
            {
                return _accessToken;
            }
            set
            {
                _accessToken = value;
                try
                {
                    // When the token is null, the encrypted text is set to that same null.
                    _accessTokenInternal = _accessToken == null ? _accessToken : Encryption.Encrypt(_accessToken);
                }
                catch (Exception ex)
                {
                    Utilities.Logging.Logging.Error($"Error encrypting AccessToken for CloudConfiguration {CloudConfigurationId}.", ex);
                }
            }
        }

        /// <summary>
        /// Mirrors RefreshTokenInternal: blank text gives a null AccessToken, otherwise the
        /// decrypted text, and a failed decrypt leaves AccessToken as it was.
        /// </summary>
        public string AccessTokenInternal
        {
            get
            {
                return _accessTokenInternal;
            }
            set
            {
                _accessTokenInternal = value;
                try
                {
                    _accessToken = string.IsNullOrWhiteSpace(_accessTokenInternal) ? null : Encryption.Decrypt(_accessTokenInternal);
                }
                catch (Exception ex)
                {
                    Utilities.Logging.Logging.Error($"Error decrypting AccessToken for CloudConfiguration {CloudConfigurationId}.", ex);
                }
            }
        }
        /// <summary>
        /// Stored as given; nothing in this class compares it with the current time or clears
        /// AccessToken when it passes.
        /// </summary>
        public DateTime? AccessTokenValidUntil { get; set; }
        /// <summary>
        /// Unlike the key and token properties, ClientId, ClientSecret and PushIdentifier and their
        /// Internal partners are plain auto-properties. Setting one does not encrypt into or
        /// decrypt from the other.
        /// </summary>
        public string ClientId { get; set; }
        public string ClientIdInternal { get; set; }
        public string ClientSecret { get; set; }
        public string ClientSecretInternal { get; set; }
        public CloudConfigurationDeleteAction CloudConfigurationDeleteAction { get; set; }
        public string CompanyName { get; set; }
        public string DigitalLicenseInfo { get; set; }
        public DateTime? FirstGetInitialPushProgress { get; set; }
        public string InitialPushPreviousStatus { get; set; }
        /// <summary>
        /// Plain counters and times for the initial push; no code here increments or resets them.
        /// </summary>
        public int InitialPushRetries { get; set; }
        public DateTime? InitialPushRetryTime { get; set; }
        public string InstallationDescription { get; set; }
        public string InstallationName { get; set; }
        /// <summary>
        /// Plain flags; setting IsDeleted does not clear any other field.
        /// </summary>
        public bool IsDeleted { get; set; }
        public bool IsDualModeEnabled { get; set; }
        public bool IsInitialPushSuccessful { get; set; }
        public int? JournalSyncBatch { get; set; }
        public DateTime? LinkStartUtc { get; set; }
        public int? JournalSyncInterval { get; set; }
        public bool LastLinkCheckWasSuccessful { get; set; }
        public DateTime? LastSyncedDateTime { get; set; }
        public int NumberOfChangesForNextSync { get; set; }
        public int NumberOfFailedAttempts { get; set; }
        public int? NumberOfLastSyncedRecords { get; set; }
        public string PushIdentifier { get; set; }
        public string PushIdentifierInternal { get; set; }
        public string Region { get; set; }
        public bool RetryInitialPushNow { get; set; }
        public DateTime? StatusLastChanged { get; set; }

        // Read only by the repository's plain SqlClient read of the table (GetPartialCloudConfiguration), which
        // leaves them at their defaults where the table has no such column; the EF model maps none of them.
        [NotMapped] public string ConfigId { get; set; }
        [NotMapped] public string CompanyAccessKey { get; set; }
        [NotMapped] public string ScanningServerMacAddress { get; set; }
        [NotMapped] public bool DisableOldCloudService { get; set; }
        [NotMapped] public string TdsConnectionString { get; set; }
        [NotMapped] public string ExceedingNodeId { get; set; }
        [NotMapped] public bool UseSplittedCloudPushJob { get; set; }
    }
}
