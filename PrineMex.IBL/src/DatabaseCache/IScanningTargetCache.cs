using PrineMex.Domain;
using PrineMex.Domain.Interfaces;
using System.Data;

namespace PrineMex.IBL.DatabaseCache
{
    /// <summary>
    /// T must be clonable, which lets cached items be copied through IClonable.
    /// </summary>
    public interface IScanningTargetCache<T> where T : class, IClonable<T>
    {
        /// <summary>
        /// A collection of all cached items
        /// </summary>
        IList<T> CachedItems { get; }

        /// <summary>
        /// Makes sure our cached information from the database is up to date.
        /// </summary>
        /// <param name="lastUpdate">If null, the last time was taken from the database.</param>
        void Update(DateTime? lastUpdate, IDbConnection? connection = null);

        /// <summary>
        /// Forces a refresh of the cached database information.
        /// </summary>
        void ForceUpdate(IDbConnection? connection = null);
    }
}
