/*
 * Caches every row of RemoteConfig through SimpleDataCache, which calls LoadData for the table and
 * CreateData for each row. It also answers setting lookups for the API service's current
 * environment. For those, it finds the lecGeneral row and then the scanGeneral row, parses each
 * value as a JSON object, and copies the requested keys it finds into a case-insensitive
 * dictionary. Because lecGeneral is searched first and keys already present are never overwritten,
 * a setting found in both rows takes its lecGeneral value.
 */
using PrineMex.Domain.Enums;
using PrineMex.IBL.DatabaseCache;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities.Caching;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using PrineMex.BL.Helper;
using PrineMex.Logging;
using PrineMex.Utilities.JSON;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PrineMex.BL.DatabaseCache
{
	public class RemoteConfigurationCache : SimpleDataCache<int, IRemoteConfigCachedRow>
	{
		public virtual IRemoteConfigCachedRow Config
		{
			// Null when the table is empty; the query has no ORDER BY, so which row counts as
			// first is not fixed.
			get { return GetData().FirstOrDefault(); }
		}

		protected override DataTable LoadData(IDbConnection conn)
		{
			string sqlStringCMD = "SELECT ConfigID, Category, Environment, ConfigurationKey, ConfigurationValue, LastChanged FROM RemoteConfig";

			return DB.Instance.ExecuteDataset(conn, sqlStringCMD);
		}

		protected override IRemoteConfigCachedRow CreateData(DataRow data)
		{
			return new RemoteConfigCachedRow(Utilities.Utils.FixDbNullInt(data["ConfigID"]), Utilities.Utils.FixDbNullInt(data["Category"]), Utilities.Utils.FixDbNullInt(data["Environment"]), Utilities.Utils.FixDbNull<string>(data["ConfigurationKey"]), Utilities.Utils.FixDbNull<string>(data["ConfigurationValue"]), Utilities.Utils.FixDbNull<DateTime>(data["LastChanged"]));
		}

		private const string scanGeneralKeyName = "scanGeneral";
		private const string lecGeneralKeyName = "lecGeneral";

		private string FindSettingValue(string mainKeyName, ConfigurationEnvironment environment)
		{
			// The key matches case-insensitively and the environment must match exactly; the first
			// matching row wins, and the result is null when none matches.
			return GetData().FirstOrDefault(x => x.ConfigurationKey.Equals(mainKeyName, StringComparison.InvariantCultureIgnoreCase) && x.Environment == environment)?.ConfigurationValue;
		}

		public virtual Dictionary<string, string> GetLecRemoteConfigSettingsByNames(List<string> settingNamesToFind)
		{
			Dictionary<string, string> configSettingsValuesByName = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);

			try
			{
				var currentEnvironment = EnvironmentHelper.GetCurrentEnvironmentForComponent(RalvorixComponent.ApiService);
				FindSettingsByNameViaDictionary(lecGeneralKeyName, settingNamesToFind, currentEnvironment, configSettingsValuesByName);
				FindSettingsByNameViaDictionary(scanGeneralKeyName, settingNamesToFind, currentEnvironment, configSettingsValuesByName);

				// An empty result only logs a warning; the empty dictionary is still returned.
				if (!configSettingsValuesByName.Any())
				{
					Logger.Warn("There were no settings requested in this method regarding Configuration management and Centralized scanning");
				}
				return configSettingsValuesByName;
			}
			catch (Exception exception)
			{
				// Any failure, such as invalid JSON, is logged here. Whatever was collected before
				// the failure is returned.
				Logger.Error("There was an error getting the settings in the Remote Config table", exception);
				return configSettingsValuesByName;
			}
		}

		private void FindSettingsByNameViaDictionary(string mainKeyName, IEnumerable<string> settingNamesToFind, ConfigurationEnvironment environment, IDictionary<string, string> configSettingsValuesByName)
		{
			var settingvalue = FindSettingValue(mainKeyName, environment);

			// A missing row, or JSON that is not an object, skips this key. Text that is not valid
			// JSON throws and ends in the caller's catch.
			if (settingvalue == null || JsonConvert.DeserializeObject(settingvalue) is not JObject scanGeneralObject)
			{
				return;
			}

			foreach (var settingToFind in settingNamesToFind)
			{
				var value = JsonHelper.GetJObjectByKey(scanGeneralObject, settingToFind);

				// Null values are skipped, and a name already filled by the earlier key keeps its
				// first value.
				if (value != null && !configSettingsValuesByName.ContainsKey(settingToFind))
				{
					configSettingsValuesByName.Add(settingToFind, value);
				}
			}
		}
	}
}
