/*
 * Declares an int-keyed cached row for cloud push state: push flags and status, sync counters and
 * times, client identity, credentials and tokens, queue and region, and send timeouts. Only
 * StatusLastChanged, RetryInitialPushNow, IsDualModeEnabled and LinkStartUtc have setters, so
 * these four are the only values a caller can change through this interface.
 */
using PrineMex.Domain.Lec;
using PrineMex.Domain.Lec.Enums;
using PrineMex.Utilities.Caching;

namespace PrineMex.IBL.DatabaseCache
{
    public interface ICloudConfigCachedRow : ICachedData<int>
    {
        /// <summary>
        /// Nullable, unlike the plain bool IsPushToCloudEnabled that follows, so it can report that
        /// no value is present.
        /// </summary>
        bool? EnablePushToCloud { get; }
        bool IsPushToCloudEnabled { get; }
        bool IsInitialPushSuccessful { get; }
        string ClientName { get; }
        string CompanyName { get; }
        string UserName { get; }
        string ScanningServerName { get; }
        string UserDomain { get; }
        string? FeedbackMessage { get; }
        CloudConfigurationStatus Status { get; }
        DateTime? LastSyncedDateTime { get; }
        DateTime? FirstGetInitialPushProgress { get; }
        int? NumberOfLastSyncedRecords { get; }
        int NumberOfChangesForNextSync { get; }
        int NumberOfFailedAttempts { get; }
        bool IsDeleted { get; }
        CloudConfigurationDeleteAction CloudConfigurationDeleteAction { get; }
        string? QueueName { get; }
        /// <summary>
        /// A byte, so the stored retry count ranges from 0 to 255.
        /// </summary>
        byte InitialPushRetries { get; }
        DateTime? InitialPushRetryTime { get; }
        DateTime? AccessTokenValidUntil { get; }
        DateTime? StatusLastChanged { get; set; }
        bool RetryInitialPushNow { get; set; }
        bool IsDualModeEnabled { get; set; }
        bool CanSyncToCloud { get; }
        bool CanStartSoftwareNormalization { get; }
        DateTime? LinkStartUtc { get; set; }
        string? Region { get; }
        int? JournalSyncInterval { get; }
        int? JournalSyncBatch { get; }
        string InstallationName { get; }
        string InstallationDescription { get; }
        string PushIdentifier { get; }
        string ClientKey { get; }
        string ClientId { get; }
        string ClientSecret { get; }
        string InstallKey { get; }
        string RefreshToken { get; }
        string AccessToken { get; }
        string? InitialPushPreviousStatus { get; }
        int? SendChangedDataTimeoutInSeconds { get; }
        int? SendFastChangingDataTimeoutInSeconds { get; }
        int? SendNonChangedDataTimeoutInSeconds { get; }
        /// <summary>
        /// Each of the three timeouts has a nullable base value above and a nullable override here,
        /// so either one may be absent.
        /// </summary>
        int? SendChangedDataTimeoutInSecondsOverride { get; }
        int? SendFastChangingDataTimeoutInSecondsOverride { get; }
        int? SendNonChangedDataTimeoutInSecondsOverride { get; }
    }
}
