/*
 * Holds the do-not-scan name patterns that apply to this server or to servers marked ALL. Each
 * row's AssetName becomes a TsysDoNotScanCachedRow, which turns the wildcard text into an
 * anchored, case-insensitive regex. IsValid returns false for rows whose Id fails
 * Utils.IsRegexPatternValid and logs them at debug level.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using PrineMex.DL.Infrastructure;
using PrineMex.IBL.DatabaseCache;
using PrineMex.Logging;
using PrineMex.SA;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;

namespace PrineMex.BL.DatabaseCache;

public class TsysDoNotScanCache : CaseInsensitiveSimpleDataCache<ITsysDoNotScanCachedRow>, ITsysDoNotScanCache, IDataCache<string, ITsysDoNotScanCachedRow>
{
	private readonly IScanConfig _scanConfig;

	public TsysDoNotScanCache(IScanConfig scanConfig)
	{
		_scanConfig = scanConfig;
	}

	protected override DataTable LoadData(IDbConnection conn)
	{
		return DB.Instance.ExecuteDataset(conn, "SELECT * FROM tsysDoNotScan t WHERE t.Server = @Server or t.Server = 'ALL'", DB.Instance.NewDBParameter("@Server", _scanConfig.ThisServer));
	}

	protected override ITsysDoNotScanCachedRow CreateData(DataRow data)
	{
		return new TsysDoNotScanCachedRow(data["AssetName"].FixDbNull<string>());
	}

	protected override bool IsValid(ITsysDoNotScanCachedRow data)
	{
		if (Utils.IsRegexPatternValid(data.Id))
		{
			return true;
		}
		Logger.LogSection(LogSection._111_REGISTRYSCANNER, LogLevel.DEBUG, "Regex pattern is invalid: " + data.Id + " Pattern will not be used and will not block a scan", LoggingType.dbg);
		return false;
	}
}
public class TsysDoNotScanCachedRow : ITsysDoNotScanCachedRow, ICachedData<string>
{
	private readonly string myId;

	private readonly string myRegexPattern;

	public TsysDoNotScanCachedRow(string assetName)
	{
		myId = assetName.Trim();
		// An underscore stands for one character and a double asterisk for any run of characters.
		// For example, "PC_**" becomes "PC..*", and the anchoring below makes it "^PC..*$", which
		// matches "PCA" or "PC123".
		myRegexPattern = Id.Replace('_', '.').Replace("**", ".*");
		if (!myRegexPattern.StartsWith("^"))
		{
			myRegexPattern = "^" + myRegexPattern;
		}
		if (!myRegexPattern.EndsWith("$"))
		{
			myRegexPattern += "$";
		}
	}

	public string Id => myId;

	public bool IsMatch(string s)
	{
		// The 200 ms timeout makes a slow pattern throw RegexMatchTimeoutException instead of
		// running on.
		return Regex.IsMatch(s, myRegexPattern, RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(200));
	}
}
