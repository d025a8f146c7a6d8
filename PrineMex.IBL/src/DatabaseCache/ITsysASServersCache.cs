using PrineMex.Domain;
using System.Data;

namespace PrineMex.IBL.DatabaseCache
{
    /// <summary>
    /// Provides access to scanning server information
    /// </summary>    
    public interface ITsysASServersCache
    {
        /// <summary>
        /// Gets information for the current scanning service
        /// </summary>
        ITsysASServersCachedRow ThisServer { get; }
        /// <summary>
        /// Updates the cache by retrieving all data from the database if needed.
        /// </summary>
        /// <param name="conn">Connection to database</param>
        void Update(IDbConnection conn);

        /// <summary>
        /// Updates the cache by retrieving all data from the database if needed.
        /// </summary>
        /// <param name="conn">Connection to database</param>
        /// <param name="lastUpdate">Last time the data was retrieved from the database This is used to determine if the cache needs to be updated</param>
        /// <returns><c>true</c> if was updated from database; <c>false</c> otherwise.</returns>
        bool Update(IDbConnection conn, DateTime? lastUpdate);

        /// <summary>
        /// Gets information for the specified scanning server
        /// </summary>
        /// <param name="id">Name of the scanning server (servername)</param>
        /// <returns></returns>
        ITsysASServersCachedRow GetData(string id);

        /// <summary>
        /// Gets information for all scanning servers
        /// </summary>        
        /// <returns></returns>
        IEnumerable<ITsysASServersCachedRow> GetData();

        /// <summary>
        /// All current asservers
        /// </summary>
        IEnumerable<ITsysASServersCachedRow> AllScanServers { get; }

        /// <summary>
        /// Builds an AsServer domain object from the cached row for the named server.
        /// </summary>
        AsServer CreateAsServerFromCache(string serverName);
    }
}
