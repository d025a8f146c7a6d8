using Ralvorix.EF.Toolkit;

namespace PrineMex.IBL.UniTables
{
    /// <summary>
    /// Contract for cleaning up the SoftUni, VersUni and PublUni tables by age.
    /// </summary>
    public interface IUniCleanupManager
    {
        /// <summary>
        /// Cleanup removes the <see cref="Service.Domain.UniTables.SoftUni"/>, <see cref="Service.Domain.UniTables.VersUni"/>
        /// and <see cref="Service.Domain.UniTables.PublUni"/> entries which are older than the specified amount of days and which
        /// are no longer in use.
        /// </summary>
        /// <param name="numberOfDays">The amount of days</param>
        void RemoveAndSaveMultipleOlderThanDays(int numberOfDays, IDbContext dbContext);
    }
}
