using System;
using System.Data;
using System.Data.Common;


namespace PrineMex.IDL
{
    /// <summary>
    /// Interface for Dynamic Group.
    /// </summary>
    public interface IDynamicGroupRepository
    {
        /// <summary>
        /// Create query and update assettypes based on dynamic criteria.
        /// </summary>
        /// <param name="assetGroupId">The asset group id.</param>
        /// <param name="scanServer">The scan server.</param>
        /// <param name="assetId">The asset id.</param>
        /// <param name="thisScanServer">If true, only assets seen on this scanserver, if false, all assets.</param>
        /// <param name="windowsAssetsOnly">boolean indiciating that only windows assets should be recognized</param>
        /// <returns>A System Data Table containing the items.</returns>        
        /// <exception cref="SqlQueryBuilderException">Thrown when there is a SQL Query Builder exception.</exception>
        /// <exception cref="DynamicGroupException">Thrown when there is a Dynamic Group Exception.</exception>
        DataTable Querybuilder(int assetGroupId, string scanServer, int assetId = 0, bool thisScanServer = true, bool windowsAssetsOnly = false);

        /// <summary>
        /// Create query and update assettypes based on dynamic criteria.
        /// </summary>
        /// <param name="assetGroupId">The asset group id.</param>
        /// <param name="scanServer">The scan server.</param>
        /// <param name="connection">jobid is used to bypass service medium service object which is needed to get a connection to db. The System Data Table.</param>
        /// <param name="assetId">The asset id.</param>
        /// <param name="thisScanServer">If true, only assets seen on this scanserver, if false, all assets.</param>
        /// <param name="windowsAssetsOnly">boolean indiciating that only windows assets should be recognized</param>
        /// <returns>A System Data Table containing the items.</returns>        
        /// <exception cref="SqlQueryBuilderException">Thrown when there is a SQL Query Builder exception.</exception>
        /// <exception cref="DynamicGroupException">Thrown when there is a Dynamic Group Exception.</exception>
        DataTable Querybuilder(int assetGroupId, string scanServer, IDbConnection connection, int assetId = 0, bool thisScanServer = true, bool windowsAssetsOnly = false);
    }
}
