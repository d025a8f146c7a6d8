/*
 * Reads and writes ExternalResource rows, each looked up by its ResourceType, using a context from
 * the caller or from the factory. Each method wraps its work in a ContextManager. The methods that
 * load or save the whole binary file raise the command timeout to 300 seconds for that call and
 * then put the earlier value back. The hash and id lookups keep the context's existing timeout.
 */
using System;
using Microsoft.EntityFrameworkCore;
using System.Linq;
using PrineMex.DL.Repositories.Base;
using Interreg = PrineMex.IDL.ResourceApi.IExternalResourceRepository;
using Entity = PrineMex.Domain.ResourceApi.ExternalResource;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Enums;


namespace PrineMex.DL.Repositories.ResourceApi
{
    public class ExternalResourceRepository : RepositoryBase<Entity>, Interreg
    {
        public ExternalResourceRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        private static void SetCommandTimeout(ContextManager manager, int? timeout)
        {
            ((DbContext)manager.Context).Database.SetCommandTimeout(timeout);
        }

        /// <summary>
        /// This can return null, which means the provider default. Passing that null back to
        /// SetCommandTimeout restores the default.
        /// </summary>
        private static int? GetCommandTimeout(ContextManager manager)
        {
            return ((DbContext)manager.Context).Database.GetCommandTimeout();
        }

        /// <summary>
        /// Returns the full row, including the binary file, for the given type, or null if no row
        /// has that type.
        /// </summary>
        public Entity GetResourceFileByResourceType(ResourceType type, IDbContext context)
        {
            using (var manager = new ContextManager(DbContextFactory, context))
            {
                // The timeout is saved before it is raised, so later commands on a shared context
                // run with their usual limit again.
                var originalTimeOut = GetCommandTimeout(manager);
                SetCommandTimeout(manager, 300);
                // Both sides are compared as ints. With no ordering, FirstOrDefault returns one
                // arbitrary match if several rows share a type.
                var result = GetDbSet(manager.Context).FirstOrDefault(x => (int)x.Type == (int)type);
                SetCommandTimeout(manager, originalTimeOut);
                return result;
            }
        }

        /// <summary>
        /// Returns null when no row has the type, because of the ?. operator.
        /// </summary>
        public string GetResourceFileHashByResourceType(ResourceType type, IDbContext context)
        {
            using (var manager = new ContextManager(DbContextFactory, context))
            {
                var result = GetDbSet(manager.Context).FirstOrDefault(x => (int)x.Type == (int)type)?.ResourceFileHash;
                return result;
            }
        }

        /// <summary>
        /// Returns the row's Id, or null when no row has the given type.
        /// </summary>
        public long? GetIdByResourceTypeIfResourceFileExist(ResourceType type, IDbContext context)
        {
            using (var manager = new ContextManager(DbContextFactory, context))
            {
                var result = GetDbSet(manager.Context).FirstOrDefault(x => (int)x.Type == (int)type)?.Id;
                return result;
            }
        }

        /// <summary>
        /// The 300-second timeout covers the insert of the binary file. The earlier timeout is
        /// restored before the result is returned.
        /// </summary>
        public Entity SaveNewResourceFile(Entity resourceFile, IDbContext context)
        {
            using (var mng = new ContextManager(DbContextFactory, context))
            {
                var originalTimeOut = GetCommandTimeout(mng);
                SetCommandTimeout(mng, 300);
                var res = AddAndSave(resourceFile, mng.Context);
                SetCommandTimeout(mng, originalTimeOut);

                return res;
            }
        }
        /// <summary>
        /// This works the same as SaveNewResourceFile but calls UpdateAndSave on an existing row.
        /// </summary>
        public Entity UpdateResourceFile(Entity resourceFile, IDbContext context)
        {
            using (var mng = new ContextManager(DbContextFactory, context))
            {
                var originalTimeOut = GetCommandTimeout(mng);
                SetCommandTimeout(mng, 300);
                var res = UpdateAndSave(resourceFile, mng.Context);
                SetCommandTimeout(mng, originalTimeOut);

                return res;
            }
        }
    }
}
