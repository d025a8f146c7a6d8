using System.Data;

namespace PrineMex.IBL.DatabaseCache
{
    /// <summary>
    ///     Contains cached information about a specific behaviour or basically any configuration options.
    ///     This gets updated automatically at a certain interval.
    /// </summary>
    /// <typeparam name="T">The type of the configurations that are being cached.</typeparam>
    public interface IConfigurationCache<T> where T : class
    {
        /// <summary>
        ///     The <see cref="T"/> information for this server.
        /// </summary>
        T ThisServerCachedConfiguration { get; }
        /// <summary>
        ///     The <see cref="T"/> information for all servers.
        /// </summary>
        IEnumerable<T> CachedConfigurations { get; }
        /// <summary>
        ///     Makes sure our cached information from the database is up to date.
        /// </summary>
        /// <param name="lastUpdate">The last time the information was synchronized from the database.</param>
        /// <param name="connection">The SQL connection to use.</param>
        void RefreshCache(DateTime? lastUpdate, IDbConnection? connection = null);
        /// <summary>
        ///     Forces a refresh of the cached database information.
        /// </summary>
        /// <param name="connection">The SQL connection to use.</param>
        void ForceCacheRefresh(IDbConnection? connection = null);
    }
}
