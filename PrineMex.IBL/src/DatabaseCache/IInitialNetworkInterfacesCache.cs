using PrineMex.Domain;
using System.Data;

namespace PrineMex.IBL.DatabaseCache
{
    /// <summary>
    ///     Contains all cached system2initial interfaces.
    /// </summary>
    public interface IInitialNetworkInterfacesCache
    {
        /// <summary>
        ///     Makes sure our cached system2initial interfaces are up-to-date.
        /// </summary>
        /// <param name="lastUpdate">
        ///     The last time we updated the cache; if null we'll fetch from
        ///     the database.
        /// </param>
        /// <param name="connection">The SQL connection to use.</param>
        void Update(DateTime? lastUpdate, IDbConnection? connection = null);
        /// <summary>
        ///     A list of all cached interfaces.
        /// </summary>
        List<SystemInitialNetworkInterface> CachedItems();
    }
}
