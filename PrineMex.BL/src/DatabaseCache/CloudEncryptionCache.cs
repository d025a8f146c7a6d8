/*
 * Exposes the single row of the cloudEncryption table through SimpleDataCache and builds a
 * CloudEncryption object from it on demand. LoadData clears the memoized object, so the next
 * CreateCloudEncryptionFromCache call rebuilds it from freshly loaded keys. Until then, every call
 * returns the same instance.
 */
using PrineMex.Domain.Lec;
using PrineMex.DL.Infrastructure;
using PrineMex.IBL.DatabaseCache;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;
using System.Data;
using System.Linq;

namespace PrineMex.BL.DatabaseCache
{
    public class CloudEncryptionCache : SimpleDataCache<int, ICloudEncryptionCachedRow>
    {
        private CloudEncryption? _encryption;

        public CloudEncryptionCache()
        {
        }

        /// <summary>
        /// Takes whatever row GetData yields first, since the query has no filter or ordering; it
        /// is null when the table is empty.
        /// </summary>
        public virtual ICloudEncryptionCachedRow? Encryption
        {
            get { return GetData().FirstOrDefault(); }
        }

        protected override DataTable LoadData(IDbConnection conn)
        {
            // Dropping the memo here keeps CreateCloudEncryptionFromCache from handing out keys
            // read before this reload.
            _encryption = null;
            return DB.Instance.ExecuteDataset(conn, "select id, currentKeys, previousKeys from cloudEncryption");
        }

        protected override ICloudEncryptionCachedRow? CreateData(DataRow data)
        {
            return new CloudEncryptionCachedRow(data["id"].FixDbNullInt(), data["currentKeys"].FixDbNull<string>(), data["previousKeys"].FixDbNull<string>());
        }

        /// <summary>
        /// When there is no row it returns null without memoizing anything, so a later call tries
        /// again.
        /// </summary>
        public virtual CloudEncryption? CreateCloudEncryptionFromCache()
        {
            if (_encryption is not null)
            {
                return _encryption;
            }

            var cached = Encryption;
            if (cached is null)
            {
                return null;
            }

            _encryption = new CloudEncryption
            {
                CurrentKeysInternal = cached.CurrentKeys,
                PreviousKeysInternal = cached.PreviousKeys
            };
            return _encryption;
        }
    }

    /// <summary>
    /// Immutable holder for one row's id and key strings; null columns stay null.
    /// </summary>
    public class CloudEncryptionCachedRow : ICloudEncryptionCachedRow
    {
        private readonly int _id;
        private readonly string? _currentKeys, _previousKeys;

        public CloudEncryptionCachedRow(int id, string? currentKeys, string? previousKeys)
        {
            _id = id;
            _currentKeys = currentKeys;
            _previousKeys = previousKeys;
        }

        public int Id => _id;

        public string? CurrentKeys => _currentKeys;

        public string? PreviousKeys => _previousKeys;
    }
}
