/*
 * Declares storage operations for external resource files keyed by ResourceType: reading a record,
 * its hash or its id, and saving or updating records, each optionally within a caller-supplied
 * IDbContext.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Enums;
using PrineMex.Domain.ResourceApi;
using System;

namespace PrineMex.IDL.ResourceApi
{
    public interface IExternalResourceRepository
    {
        ExternalResource GetResourceFileByResourceType(ResourceType type, IDbContext context = null);
        string GetResourceFileHashByResourceType(ResourceType type, IDbContext context = null);
        /// <summary>
        /// The nullable return type allows a result with no id at all.
        /// </summary>
        Nullable<long> GetIdByResourceTypeIfResourceFileExist(ResourceType type, IDbContext context = null);
        ExternalResource SaveNewResourceFile(ExternalResource resourceFile, IDbContext context = null);
        ExternalResource UpdateResourceFile(ExternalResource resourceFile, IDbContext context = null);
    }
}
