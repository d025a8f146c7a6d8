/*
 * Extends the LapsResult repository base with a cleanup bounded by a UTC cutoff and an expiry pass
 * measured against a given last result.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.Base;
using System;

namespace PrineMex.IDL
{
    public interface ILapsResultRepository : IRepositoryBase<LapsResult>
    {
        void CleanupExpiredAndSave(DateTime olderThanDateTimeUtc, IDbContext context);
        void SetAllButLastFoundToExpired(LapsResult lastResult, IDbContext context);
    }
}
