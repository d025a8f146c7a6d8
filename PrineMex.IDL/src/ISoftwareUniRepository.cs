/*
 * Declares the data-access contract for SoftwareUni records, adding lookups by software details or
 * OS type and an age-based bulk removal to the base repository; each method declared here takes
 * the caller's IDbContext.
 */
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.IDL.Base;

namespace PrineMex.IDL
{
    public interface ISoftwareUniRepository : IRepositoryBase<SoftwareUni>
    {
        SoftwareUni GetBySoftwareDetails(string softwareName, string softwarePublisher, OsType osType, string applicationId, IDbContext context);

        List<SoftwareUni> GetAllSoftwareUnis(IDbContext context);

        List<SoftwareUni> GetSoftwareUnisByOsType(OsType osType, IDbContext context);

        void RemoveAndSaveMultipleOlderThanDays(int numberOfDays, IDbContext dbContext);
    }
}
