/*
 * Represents one row of the remote configuration table. The integer category and environment are
 * cast to enums, and the value is decrypted once in the constructor. The row is read-only after
 * construction and is keyed by Id as cached data.
 */
using System;
using PrineMex.Domain.Enums;
using PrineMex.IBL.DatabaseCache;
using PrineMex.Logging;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.Encryption;

namespace PrineMex.BL.DatabaseCache
{
	public class RemoteConfigCachedRow : IRemoteConfigCachedRow, ICachedData<int>
	{
		/// <summary>
		/// One decryptor shared by every row.
		/// </summary>
		private static readonly DataEncryption DataEncryption = new DataEncryption();

		private readonly int _id;

		private readonly ConfigurationCategory _category;
		private readonly ConfigurationEnvironment _environment;

		private readonly string _configurationKey;
		private readonly string _configurationValue;
		private readonly DateTime? _lastChanged;

		public RemoteConfigCachedRow(int id, int category, int environment, string configurationKey, string configurationValue, DateTime? lastChanged)
		{
			_id = id;

			// The casts do not check that the number is a defined member; an unknown number
			// becomes an enum value with no name.
			_category = (ConfigurationCategory)category;
			_environment = (ConfigurationEnvironment)environment;

			_configurationKey = configurationKey;
			try
			{
				// Null, empty or whitespace values are stored as null without decrypting; any
				// other value is decrypted here.
				_configurationValue = string.IsNullOrWhiteSpace(configurationValue) ? null : DataEncryption.Decrypt(configurationValue);
			}
			catch (Exception exception)
			{
				Logger.Error("Failed to decrypt remote config row. Check your encryption.key.", exception);
				// Rethrows after logging, so a row whose value cannot be decrypted is never
				// created.
				throw;
			}

			_lastChanged = lastChanged;
		}

		#region Implementation of IRemoteConfigCachedRow

		public int Id
		{
			get { return _id; }
		}

		public ConfigurationCategory Category
		{
			get { return _category; }
		}

		public ConfigurationEnvironment Environment
		{
			get { return _environment; }
		}

		public string ConfigurationKey
		{
			get { return _configurationKey; }
		}

		public string ConfigurationValue
		{
			get { return _configurationValue; }
		}

		public DateTime? LastChanged
		{
			get { return _lastChanged; }
		}

		#endregion
	}
}
