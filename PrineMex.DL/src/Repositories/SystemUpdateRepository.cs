/*
 * Stamps the database time, optionally shifted by whole days, onto chosen properties of the first
 * SystemUpdate row, then saves that row. Callers name the properties with members of the
 * SystemUpdate enum. Each member name is matched case-insensitively against the SystemUpdate
 * entity's properties through a reflection cache built once for the type. UpdateCacheItems is the
 * zero-offset form of UpdateCacheItemsWithOffset.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;
using Microsoft.EntityFrameworkCore;
using System.Reflection;
using PrineMex.Utilities;

namespace PrineMex.DL.Repositories
{
    [CLSCompliant(false)]
    public class SystemUpdateRepository : RepositoryBase<SystemUpdate>, ISystemUpdateRepository
{
        private readonly IDateTimeService dateTimeService;
        /// <summary>
        /// Built once when the type loads. Two entity properties whose names differ only in case
        /// would make ToDictionary throw here.
        /// </summary>
        private static readonly Dictionary<string, PropertyInfo> propertyCache = typeof(SystemUpdate).GetProperties().ToDictionary(p => p.Name, p => p, StringComparer.InvariantCultureIgnoreCase);

        /// <summary>
        /// SystemUpdateRepository constructor.
        /// </summary>
        public SystemUpdateRepository(IDateTimeService dateTimeService, IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        }

        public void UpdateCacheItems(IDbContext context, params PrineMex.Domain.Enums.SystemUpdate[] collectionToUpdate)
        {
            UpdateCacheItemsWithOffset(context, 0, collectionToUpdate);
        }

        public void UpdateCacheItemsWithOffset(IDbContext context, int offset, params PrineMex.Domain.Enums.SystemUpdate[] collectionToUpdate)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context, null))
            {
                // The time comes from the database clock via dateTimeService. An offset of -1
                // turns 10:00 today into 10:00 yesterday.
                var updateDateTime = dateTimeService.GetDatabaseDateTime();

                if (offset != 0)
                {
                    updateDateTime = updateDateTime.AddDays(offset);
                }

                var systemUpdate = GetAll(contextManager.Context).FirstOrDefault();

                // Only the first row is updated. With no row, nothing is written or saved.
                if (systemUpdate == null)
                {
                    return;
                }

                foreach (var item in collectionToUpdate)
                {
                    PropertyInfo? property;

                    // An enum member with no property of the same name is skipped silently. A
                    // matched property must accept a DateTime, or SetValue throws.
                    if (propertyCache.TryGetValue(item.ToString(), out property) && property != null)
                    {
                        property.SetValue(systemUpdate, updateDateTime, null);
                    }
                }

                UpdateAndSave(systemUpdate, context);
            }
        }
    }
}
