/*
 * Resolves a software identity (name, publisher, OS type, application id) to a row id, creating
 * the row when none exists, and caches the result in a static dictionary shared by every instance.
 * All cache reads and writes, including the repository lookup and insert, run under one static
 * lock, so two threads asking for the same new software cannot both insert it. Cleanup deletes
 * unused rows in chunks and drops their ids from the cache under the same lock, so later lookups
 * go back to the database instead of returning a deleted id.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Softwares;
using PrineMex.IBL.Softwares;
using PrineMex.IDL.Base;
using PrineMex.IDL.Softwares;
using PrineMex.Logging;
using PrineMex.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.BL.Softwares
{
    public class SoftwareUniManager : ISoftwareUniManager
    {
        /// <summary>
        /// Maps the composed key to the row id. It lives for the whole process and grows with each
        /// new combination until cleanup removes entries.
        /// </summary>
        private static readonly Dictionary<string, int> SoftwareUniDict = [];
        private static readonly object SoftwareUniLock = new();
        private readonly IDateTimeService dateTimeService;
        private readonly ISoftwareUniRepository softwareUniRepository;
        private readonly IDbContextFactory dbContextFactory;

        public SoftwareUniManager(IDateTimeService dateTimeService, ISoftwareUniRepository softwareUniRepository, IDbContextFactory dbContextFactory)
        {
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            this.softwareUniRepository = softwareUniRepository ?? throw new ArgumentNullException(nameof(softwareUniRepository));
            this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
        }

        /// <summary>
        /// Resolves the id from the software's attached SoftwareUni and writes it to both the
        /// foreign key and the attached entity, so the two agree.
        /// </summary>
        public void SetSoftwareUniId(Software software, IDbContext dbContext)
        {
            using ContextManager contextManager = new(dbContextFactory, dbContext, null);
            SoftwareUni soft = software.SoftwareUni;
            var id = GetSoftwareUniId(soft.SoftwareName, soft.SoftwarePublisher, soft.OSType, soft.ApplicationId, contextManager.Context);
            software.SoftwareUniId = id;
            software.SoftwareUni.Id = id;
        }

        public int GetSoftwareUniId(string softwareName, string softwarePublisher, int osType, string applicationId, IDbContext dbContext = null)
        {
            using ContextManager contextManager = new(dbContextFactory, dbContext, null);
            var softwareDictKey = GetSoftwareDictKey(softwareName, softwarePublisher, osType, applicationId);
            lock (SoftwareUniLock)
            {
                // A cache hit returns without touching the database. The lookup and insert below
                // stay inside the lock, so check-then-create is atomic within this process.
                if (SoftwareUniDict.ContainsKey(softwareDictKey))
                {
                    return SoftwareUniDict[softwareDictKey];
                }

                var entry = softwareUniRepository.GetBySoftwareDetails(softwareName, softwarePublisher, osType, applicationId, contextManager.Context);
                if (entry == null)
                {
                    entry = new SoftwareUni
                    {
                        Added = dateTimeService.GetDatabaseDateTime(),
                        Approved = 0,
                        OSType = osType,
                        SoftwareName = softwareName,
                        SoftwarePublisher = softwarePublisher,
                        ApplicationId = applicationId
                    };
                    softwareUniRepository.AddAndSave(entry, contextManager.Context);
                }
                // entry.Id is read only after AddAndSave, so a new row is cached with the id it
                // got on insert. Add cannot throw here because the key was just checked under the
                // same lock.
                SoftwareUniDict.Add(softwareDictKey, entry.Id);

                return entry.Id;
            }
        }

        /// <summary>
        /// Removes unused rows older than the given number of days and drops them from the cache
        /// </summary>
        public void RemoveAndSaveMultipleOlderThanDays(int numberOfDays, int topDeleteAmount, IDbContext dbContext)
        {
            List<int> softwareUnitIds = softwareUniRepository.GetUnusedSoftwareUni(numberOfDays, topDeleteAmount, dbContext).ToList();

            Logger.LogSection(LogSection.MAIN_UNITABLES, LogLevel.TRACE, $"Amount of unused Software_Uni in database is: {softwareUnitIds.Count}", LoggingType.Debug);

            // Returning early skips taking the lock when there is nothing to delete.
            if (!softwareUnitIds.Any())
            {
                return;
            }

            // Break id's into groups of 50 to keep in-query to a managable size
            var softwareChunks = Utils.Chunk(softwareUnitIds, 50);

            lock (SoftwareUniLock)
            {
                foreach (var chunk in softwareChunks)
                {
                    // With groups of 50, 120 unused ids would be deleted as 50, 50 and 20, and
                    // each chunk is saved before its ids leave the cache.
                    var ids = chunk.ToArray();
                    softwareUniRepository.RemoveAndSaveMultiple(ids, dbContext);

                    foreach (var id in ids)
                    {
                        // This reverse lookup by value scans the whole dictionary for each id.
                        // When nothing matches, FirstOrDefault yields a default pair whose Value
                        // is 0, which the check below skips.
                        var kvp = SoftwareUniDict.FirstOrDefault(kv => kv.Value == id);
                        if (kvp.Value != 0)
                        {
                            SoftwareUniDict.Remove(kvp.Key);
                        }
                    }
                }
            }

            Logger.LogSection(LogSection.MAIN_UNITABLES, LogLevel.TRACE, "Done removing and saving Software_Uni entries.", LoggingType.Debug);
        }

        /// <summary>
        /// Joins the four parts with '#'; for example, ("Editor", "Pub", 1, "app") gives
        /// "Editor#Pub#1#app".
        /// </summary>
        private static string GetSoftwareDictKey(string softwareName, string softwarePublisher, int osType, string applicationId)
        {
            return $"{softwareName}#{softwarePublisher}#{osType}#{applicationId}";
        }
    }
}
