/*
 * Caches the cloud configuration rows returned by the GET_CLOUD_CONFIG procedure and exposes the
 * first one as Config. LoadData loads the rows and CreateData turns each one into a
 * CloudConfigCachedRow. CreateCloudConfigFromCache builds a CloudConfiguration domain object from
 * Config once, then returns that same object until the next load clears it.
 */
using System.Data;
using System.Linq;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain.Lec;
using PrineMex.IBL.DatabaseCache;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;

namespace PrineMex.BL.DatabaseCache;

/// <summary>
/// Cloud Configuration caching class
/// </summary>
public class CloudConfigurationCache : SimpleDataCache<int, ICloudConfigCachedRow> {
	/// <summary>
	/// Memo for CreateCloudConfigFromCache; null means the object must be rebuilt from Config on
	/// the next call.
	/// </summary>
	private CloudConfiguration? _loadedConfig;

	/// <summary>
	/// Config
	/// </summary>
	public virtual ICloudConfigCachedRow? Config => GetData().FirstOrDefault();

	/// <inheritdoc />
	protected override DataTable LoadData(IDbConnection conn) {
		// Cleared before the reload, so a CloudConfiguration built from older rows is not returned
		// after the data changes.
		_loadedConfig = null;
		// CreateData reads the returned table's columns by name and passes them positionally to
		// the CloudConfigCachedRow constructor. A new column must therefore be added in both
		// places, in the same order.
		return DB.Instance.ExecuteDataset(conn, @"GET_CLOUD_CONFIG");
	}

	/// <inheritdoc />
	protected override ICloudConfigCachedRow CreateData(DataRow data) => new CloudConfigCachedRow(
		data["PushIdentifier"].FixDbNull<string>(),
		data["ClientKey"].FixDbNull<string>(),
		data["ClientId"].FixDbNull<string>(),
		data["ClientSecret"].FixDbNull<string>(),
		data["InstallKey"].FixDbNull<string>(),
		data["RefreshToken"].FixDbNull<string>(),
		data["AccessToken"].FixDbNull<string>(),
		data["CloudConfigurationID"].FixDbNullInt(),
		data["EnablePushToCloud"].FixDbNull<bool>(),
		data["IsPushToCloudEnabled"].FixDbNull<bool>(),
		data["IsInitialPushSuccessful"].FixDbNull<bool>(),
		data["ClientName"].FixDbNull<string>(),
		data["UserName"].FixDbNull<string>(),
		data["ScanningServerName"].FixDbNull<string>(),
		data["UserDomain"].FixDbNull<string>(),
		data["FeedbackMessage"].FixDbNull<string>(),
		data["Status"].FixDbNullInt(),
		data["LastSyncedDateTime"].FixDbNullNullableDateTime(),
		data["FirstGetInitialPushProgress"].FixDbNullNullableDateTime(),
		data["NumberOfLastSyncedRecords"].FixDbNullNullableInt(),
		data["NumberOfChangesForNextSync"].FixDbNullInt(),
		data["NumberOfFailedAttempts"].FixDbNullInt(),
		data["IsDeleted"].FixDbNull<bool>(),
		data["CloudConfigurationDeleteAction"].FixDbNullInt(),
		data["InitialPushRetries"].FixDbNull<byte>(),
		data["InitialPushRetryTime"].FixDbNullNullableDateTime(),
		data["AccessTokenValidUntil"].FixDbNullNullableDateTime(),
		data["JournalSyncInterval"].FixDbNullNullableInt(),
		data["JournalSyncBatch"].FixDbNullNullableInt(),
		data["InstallationName"].FixDbNull<string>(),
		data["InstallationDescription"].FixDbNull<string>(),
		data["InitialPushPreviousStatus"].FixDbNull<string>(),
		data["RetryInitialPushNow"].FixDbNull<bool>(),
		data["StatusLastChanged"].FixDbNullNullableDateTime(),
		data["IsDualModeEnabled"].FixDbNull<bool>(),
		data["LinkStartUtc"].FixDbNullNullableDateTime(),
		data["Region"].FixDbNull<string>(),
		data["CompanyName"].FixDbNull<string>());

	/// <summary>
	/// Creates a CloudConfiguration that falls back on the cached data.
	/// </summary>
	public virtual CloudConfiguration? CreateCloudConfigFromCache() {
		// Returns the same object on every call until LoadData runs, so later callers see any
		// changes a caller makes to it.
		if (_loadedConfig != null)
			return _loadedConfig;
		// Config is the first cached row, or null when the procedure returned no rows. In that
		// case nothing is memoised and the next call tries again.
		if (Config == null)
			return null;
		// The ! on CompanyName has no effect at run time; a null company name is still copied as
		// null.
		_loadedConfig = new CloudConfiguration {
			PushIdentifierInternal = Config.PushIdentifier,
			ClientKeyInternal = Config.ClientKey,
			ClientIdInternal = Config.ClientId,
			ClientSecretInternal = Config.ClientSecret,
			InstallKeyInternal = Config.InstallKey,
			RefreshTokenInternal = Config.RefreshToken,
			AccessTokenInternal = Config.AccessToken,
			CloudConfigurationId = Config.Id,
			EnablePushToCloud = Config.EnablePushToCloud,
			IsPushToCloudEnabled = Config.IsPushToCloudEnabled,
			IsInitialPushSuccessful = Config.IsInitialPushSuccessful,
			ClientName = Config.ClientName,
			CompanyName = Config.CompanyName!,
			UserName = Config.UserName,
			ScanningServerName = Config.ScanningServerName,
			UserDomain = Config.UserDomain,
			FeedbackMessage = Config.FeedbackMessage,
			Status = Config.Status,
			LastSyncedDateTime = Config.LastSyncedDateTime,
			FirstGetInitialPushProgress = Config.FirstGetInitialPushProgress,
			NumberOfLastSyncedRecords = Config.NumberOfLastSyncedRecords,
			NumberOfChangesForNextSync = Config.NumberOfChangesForNextSync,
			NumberOfFailedAttempts = Config.NumberOfFailedAttempts,
			IsDeleted = Config.IsDeleted,
			CloudConfigurationDeleteAction = Config.CloudConfigurationDeleteAction,
			InitialPushRetries = Config.InitialPushRetries,
			InitialPushRetryTime = Config.InitialPushRetryTime,
			AccessTokenValidUntil = Config.AccessTokenValidUntil,
			JournalSyncInterval = Config.JournalSyncInterval,
			JournalSyncBatch = Config.JournalSyncBatch,
			InstallationName = Config.InstallationName,
			InstallationDescription = Config.InstallationDescription,
			InitialPushPreviousStatus = Config.InitialPushPreviousStatus,
			RetryInitialPushNow = Config.RetryInitialPushNow,
			StatusLastChanged = Config.StatusLastChanged,
			IsDualModeEnabled = Config.IsDualModeEnabled,
			LinkStartUtc = Config.LinkStartUtc,
			Region = Config.Region
		};
		return _loadedConfig;
	}
}
