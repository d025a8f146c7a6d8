using PrineMex.Domain;
using Ralvorix.EF.Toolkit;

namespace PrineMex.IBL.Softwares
{
    /// <summary>
    /// Contract for finding UNIID values for software and cleaning up the UNI tables.
    /// </summary>
    public interface ISoftwareUniManager
    {
        /// <summary>
        /// Takes the specified software and gets the UNIID for this software. This information is then stored
        /// in the passed software object.
        /// </summary>
        void SetSoftwareUniId(Service.Domain.Softwares.Software software, IDbContext dbContext);

        /// <summary>
        /// Returns the UNIID for the specified software combo.
        /// </summary>
        /// <param name="dbContext">Can be null.</param>
        int GetSoftwareUniId(
            string softwareName,
            string softwarePublisher,
            int osType,
            string applicationId,
            IDbContext dbContext = null);

        /// <summary>
        /// Removes all the softUniID, versUnitID and publUniID entries in the database older than the specified amount
        /// of days which are no longer in use.
        /// </summary>
        /// <param name="topDeleteAmount">Maximum amount of rows part of the TOP statement of the delete.</param>
        void RemoveAndSaveMultipleOlderThanDays(int numberOfDays, int topDeleteAmount, IDbContext dbContext);
    }
}
