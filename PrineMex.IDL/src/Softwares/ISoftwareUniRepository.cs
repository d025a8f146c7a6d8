/*
 * Data access for SoftwareUni records. It looks them up by details, lists all of them or those for
 * one OsType, and cleans up in two steps: unused ids are chosen by age and a top amount, then
 * removed and saved.
 */
using System;
using PrineMex.Domain.Enums;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Softwares;
using PrineMex.IDL.Base;
using System.Collections.Generic;

namespace PrineMex.IDL.Softwares
{
    [CLSCompliant(false)]
    public interface ISoftwareUniRepository : IRepositoryBase<SoftwareUni>
    {
        /// <summary>
        /// The OS type is a plain int here, while GetSoftwareUnisByOsType takes the OsType enum.
        /// </summary>
        SoftwareUni GetBySoftwareDetails(string softwareName, string softwarePublisher, int osType, string applicationId, IDbContext context);
        List<SoftwareUni> GetAllSoftwareUnis(IDbContext context);
        List<SoftwareUni> GetSoftwareUnisByOsType(OsType osType, IDbContext context);
        IEnumerable<int> GetUnusedSoftwareUni(int numberOfDays, int topDeleteAmount, IDbContext dbContext);
        void RemoveAndSaveMultiple(IEnumerable<int> ids, IDbContext context);
    }
}
