using Ralvorix.EF.Toolkit;

namespace PrineMex.IBL.UniTables
{
    /// <summary>
    /// Contract for removing UNI table entries that are flagged obsolete.
    /// </summary>
    public interface IUniTableManager
    {
        /// <summary>
        /// Removes all the entries in the database that are flagged obsolete and are older than the specified amount of days.
        /// </summary>
        /// <param name="numberOfDays">The number of days since flagging obsolete.</param>
        /// <param name="dbContext">The database context.</param>
        void CleanUpUniTables(int numberOfDays, IDbContext dbContext);
    }
}
