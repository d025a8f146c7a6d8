/*
 * Holds one cloud configuration row as cached values and derives readiness checks from them. Most
 * values are fixed at construction. The journal sync interval, status change time, retry flag,
 * dual mode flag and link start time have public setters. QueueName, CanSyncToCloud and
 * CanStartSoftwareNormalization are computed from the stored values each time they are read.
 */
using System;
using PrineMex.Domain.Lec;
using PrineMex.Domain.Lec.Enums;
using PrineMex.IBL.DatabaseCache;
using PrineMex.Utilities.Caching;

namespace PrineMex.BL.DatabaseCache;

public class CloudConfigCachedRow : ICloudConfigCachedRow, ICachedData<int> {
	private readonly int _id;
	private readonly bool? _enablePushToCloud;
	private readonly bool _isPushToCloudEnabled;
	private readonly bool _isInitialPushSuccessful;
	private readonly string? _clientName;
	private readonly string? _companyName;
	private readonly string _userName;
	private readonly string _scanningServerName;
	private readonly string _userDomain;
	private readonly string _feedbackMessage;
	private readonly CloudConfigurationStatus _status;
	private readonly DateTime? _lastSyncedDateTime;
	private readonly DateTime? _firstGetInitialPushProgress;
	private readonly int? _numberOfLastSyncedRecords;
	private readonly int _numberOfChangesForNextSync;
	private readonly int _numberOfFailedAttempts;
	private readonly bool _isDeleted;
	private readonly CloudConfigurationDeleteAction _cloudConfigurationDeleteAction;
	private readonly byte _initialPushRetries;
	private readonly DateTime? _initialPushRetryTime;
	private readonly DateTime? _accessTokenValidUntil;
	/// <summary>
	/// Not readonly, unlike its neighbours, because JournalSyncInterval has a public setter that
	/// writes it.
	/// </summary>
	private int? _journalSyncInterval;
	private readonly int? _journalSyncBatch;
	private readonly string? _installationName;
	private readonly string? _installationDescription;
	private readonly string? _pushIdentifier;
	private readonly string? _clientKey;
	private readonly string? _clientId;
	private readonly string? _clientSecret;
	private readonly string? _installKey;
	private readonly string? _refreshToken;
	private readonly string? _accessToken;
	private readonly string? _initialPushPreviousStatus;
	private readonly int? _sendChangedDataTimeoutInSeconds;
	private readonly int? _sendFastChangingDataTimeoutInSeconds;
	private readonly int? _sendNonChangedDataTimeoutInSeconds;
	private readonly int? _sendChangedDataTimeoutInSecondsOverride;
	private readonly int? _sendFastChangingDataTimeoutInSecondsOverride;
	private readonly int? _sendNonChangedDataTimeoutInSecondsOverride;
	/// <summary>
	/// These four fields back public setters, so their values can drift from the row they were
	/// loaded from.
	/// </summary>
	private DateTime? _statusLastChanged;
	private bool _retryInitialPushNow;
	private bool _isDualModeEnabled;
	private DateTime? _linkStartUtc;
	private readonly string? _region;

	/// <summary>
	/// Parameters are positional and in a different order from the fields. The seven credential
	/// strings come first and the id is the eighth argument, so callers must match this order
	/// exactly. Only companyName is optional; it defaults to null.
	/// </summary>
	public CloudConfigCachedRow(string pushIdentifier, string clientKey, string clientId, string clientSecret, string installKey, string refreshToken, string accessToken, int id, bool? enablePushToCloud, bool isPushToCloudEnabled, bool isInitialPushSuccessful, string clientName, string userName, string scanningServerName, string userDomain, string feedbackMessage, int status, DateTime? lastSyncedDateTime, DateTime? firstGetInitialPushProgress, int? numberOfLastSyncedRecords, int numberOfChangesForNextSync, int numberOfFailedAttempts, bool isDeleted, int cloudConfigurationDeleteAction, byte initialPushRetries, DateTime? initialPushRetryTime, DateTime? accessTokenValidUntil, int? journalSyncInterval, int? journalSyncBatch, string? installationName, string? installationDescription, string? initialPushPreviousStatus, bool retryInitialPushNow, DateTime? statusLastChanged, bool isDualModeEnabled, DateTime? linkStartUtc, string? region, string? companyName = null) {
		_companyName = companyName;
		_id = id;
		_clientKey = clientKey;
		_clientId = clientId;
		_clientSecret = clientSecret;
		_installKey = installKey;
		_refreshToken = refreshToken;
		_accessToken = accessToken;
		_pushIdentifier = pushIdentifier;
		// EnablePushToCloud is nullable and is kept apart from IsPushToCloudEnabled. Neither is
		// derived from the other here, and only IsPushToCloudEnabled takes part in the readiness
		// checks.
		_enablePushToCloud = enablePushToCloud;
		_isPushToCloudEnabled = isPushToCloudEnabled;
		_isInitialPushSuccessful = isInitialPushSuccessful;
		_clientName = clientName;
		_userName = userName;
		_scanningServerName = scanningServerName;
		_userDomain = userDomain;
		_feedbackMessage = feedbackMessage;
		// A plain int-to-enum cast with no range check, so an unknown number is kept as an
		// undefined CloudConfigurationStatus value rather than rejected.
		_status = (CloudConfigurationStatus)status;
		_lastSyncedDateTime = lastSyncedDateTime;
		_firstGetInitialPushProgress = firstGetInitialPushProgress;
		_numberOfLastSyncedRecords = numberOfLastSyncedRecords;
		_numberOfChangesForNextSync = numberOfChangesForNextSync;
		_numberOfFailedAttempts = numberOfFailedAttempts;
		_isDeleted = isDeleted;
		// The same unchecked cast as for the status.
		_cloudConfigurationDeleteAction = (CloudConfigurationDeleteAction)cloudConfigurationDeleteAction;
		_initialPushRetries = initialPushRetries;
		_initialPushRetryTime = initialPushRetryTime;
		_accessTokenValidUntil = accessTokenValidUntil;
		// Set through the property, whose setter only stores the value, so this is the same as
		// assigning the field.
		JournalSyncInterval = journalSyncInterval;
		_journalSyncBatch = journalSyncBatch;
		_installationName = installationName;
		_installationDescription = installationDescription;
		_initialPushPreviousStatus = initialPushPreviousStatus;
		RetryInitialPushNow = retryInitialPushNow;
		StatusLastChanged = statusLastChanged;
		IsDualModeEnabled = isDualModeEnabled;
		LinkStartUtc = linkStartUtc;
		_region = region;
	}

	public int Id => _id;

	public bool? EnablePushToCloud => _enablePushToCloud;

	public bool IsPushToCloudEnabled => _isPushToCloudEnabled;

	public bool IsInitialPushSuccessful => _isInitialPushSuccessful;

	public string? ClientName => _clientName;

	public string? CompanyName => _companyName;

	public string UserName => _userName;

	public string ScanningServerName => _scanningServerName;

	public string UserDomain => _userDomain;

	public string FeedbackMessage => _feedbackMessage;

	public CloudConfigurationStatus Status => _status;

	public DateTime? LastSyncedDateTime => _lastSyncedDateTime;

	public DateTime? FirstGetInitialPushProgress => _firstGetInitialPushProgress;

	public int? NumberOfLastSyncedRecords => _numberOfLastSyncedRecords;

	public int NumberOfChangesForNextSync => _numberOfChangesForNextSync;

	public int NumberOfFailedAttempts => _numberOfFailedAttempts;

	public bool IsDeleted => _isDeleted;

	public CloudConfigurationDeleteAction CloudConfigurationDeleteAction => _cloudConfigurationDeleteAction;

	/// <summary>
	/// Built from InstallKey on each read. For example, an install key of abc gives
	/// LoggingHub_abc_QCache, and a null InstallKey concatenates as empty, giving
	/// LoggingHub__QCache.
	/// </summary>
	public string QueueName => @"LoggingHub_" + InstallKey + @"_QCache";

	public byte InitialPushRetries => _initialPushRetries;

	public DateTime? InitialPushRetryTime => _initialPushRetryTime;

	public DateTime? AccessTokenValidUntil => _accessTokenValidUntil;

	/// <summary>
	/// Requires the DoneWithVersionSync status. All the other checks must hold as well: push
	/// enabled, both keys present, initial push successful and not deleted.
	/// </summary>
	public bool CanSyncToCloud => IsPushToCloudEnabled
		&& InstallKey != null
		&& ClientKey != null
		&& IsInitialPushSuccessful
		&& Status == CloudConfigurationStatus.DoneWithVersionSync
		&& !IsDeleted;

	/// <summary>
	/// Makes the same checks as CanSyncToCloud but also accepts DoneWithInitialPush, so it is true
	/// whenever CanSyncToCloud is true.
	/// </summary>
	public bool CanStartSoftwareNormalization => IsPushToCloudEnabled
		&& InstallKey != null
		&& ClientKey != null
		&& IsInitialPushSuccessful
		&& (Status == CloudConfigurationStatus.DoneWithInitialPush || Status == CloudConfigurationStatus.DoneWithVersionSync)
		&& !IsDeleted;

	/// <summary>
	/// The setter changes only this cached instance.
	/// </summary>
	public int? JournalSyncInterval {
		get => _journalSyncInterval;
		set => _journalSyncInterval = value;
	}

	public int? JournalSyncBatch => _journalSyncBatch;

	public string? InstallationName => _installationName;

	public string? InstallationDescription => _installationDescription;

	public string? PushIdentifier => _pushIdentifier;

	public string? ClientKey => _clientKey;

	public string? ClientId => _clientId;

	public string? ClientSecret => _clientSecret;

	public string? InstallKey => _installKey;

	public string? RefreshToken => _refreshToken;

	public string? AccessToken => _accessToken;

	public string? InitialPushPreviousStatus => _initialPushPreviousStatus;

	public int? SendChangedDataTimeoutInSeconds => _sendChangedDataTimeoutInSeconds;

	public int? SendFastChangingDataTimeoutInSeconds => _sendFastChangingDataTimeoutInSeconds;

	public int? SendNonChangedDataTimeoutInSeconds => _sendNonChangedDataTimeoutInSeconds;

	public int? SendChangedDataTimeoutInSecondsOverride => _sendChangedDataTimeoutInSecondsOverride;

	public int? SendFastChangingDataTimeoutInSecondsOverride => _sendFastChangingDataTimeoutInSecondsOverride;

	public int? SendNonChangedDataTimeoutInSecondsOverride => _sendNonChangedDataTimeoutInSecondsOverride;

	/// <summary>
	/// Settable like the three properties after it. Nothing in this class writes these values back
	/// anywhere, so writes affect only this object.
	/// </summary>
	public DateTime? StatusLastChanged {
		get => _statusLastChanged;
		set => _statusLastChanged = value;
	}

	public bool RetryInitialPushNow {
		get => _retryInitialPushNow;
		set => _retryInitialPushNow = value;
	}

	public bool IsDualModeEnabled {
		get => _isDualModeEnabled;
		set => _isDualModeEnabled = value;
	}

	public DateTime? LinkStartUtc {
		get => _linkStartUtc;
		set => _linkStartUtc = value;
	}

	public string? Region => _region;
}
