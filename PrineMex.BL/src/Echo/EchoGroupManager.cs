/*
 * Manages Echo groups through a repository: creating groups, including a default one bound to a
 * single scan server, and answering per-asset questions about exclusivity, performance scanning
 * and scan-server updates. IsExclusiveToDalteLor first asks PreCheck whether any exclusive group
 * exists. That answer is cached for five minutes in fields shared by all callers of the instance,
 * so the full match query is skipped while no exclusive group exists.
 */
using PrineMex.Domain.Echo;
using PrineMex.Domain.Enums;
using PrineMex.IBL.Echo;
using PrineMex.IDL.Echo;
using System;
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using System.Runtime.InteropServices;

namespace PrineMex.BL.Echo
{
    [CLSCompliant(false)]
    public class EchoGroupManager : IEchoGroupManager
    {
        private readonly IEchoGroupRepository _echoGroupRepository;

        public EchoGroupManager(IEchoGroupRepository echoGroupRepository)
        {
            _echoGroupRepository = echoGroupRepository ?? throw new ArgumentNullException(nameof(echoGroupRepository));
        }

        public EchoGroup CreateEchoGroup(EchoGroup group, IDbContext dbContext)
        {
            return _echoGroupRepository.AddAndSave(group, dbContext);
        }

        /// <summary>
        /// The group and its single URL share newGroupId, so the URL is linked to the group before
        /// saving; SortOrder 1 makes this server first when MapConfigItems orders the URLs.
        /// </summary>
        public EchoGroup CreateDefaultEchoGroup(AsServer asServer, IDbContext dbContext)
        {
            var newGroupId = Guid.NewGuid();

            var newGroupUrl = new EchoGroupUrl
            {
                Id = Guid.NewGuid(),
                ScanServer = asServer,
                SortOrder = 1,
                EchoGroupId = newGroupId,
            };

            var newGroup = new EchoGroup
            {
                Id = newGroupId,
                Name = "Default Group",
                Default = true,
                EchoGroupUrls = new List<EchoGroupUrl>() { newGroupUrl },
                Status = EchoAssetGroupStatus.Enabled,
                AutoUpdate = true
            };

            return CreateEchoGroup(newGroup, dbContext);
        }

        public void ResetLastChangedForAllGroups(IDbContext dbContext)
        {
            _echoGroupRepository.ResetLastChangedForAllGroups(dbContext);
        }

        public bool GetIsExclusive(string assetUnique, string ipAddress, string macAddress, IDbContext dbContext)
        {
            return _echoGroupRepository.GetIsExclusive(assetUnique, ipAddress, macAddress, dbContext);
        }

        /// <summary>
        /// Returns true only when an exclusive group exists, the repository reports at least one
        /// matching field, and it also reports a matched asset id; otherwise both out values are
        /// null and the result is false.
        /// </summary>
        public bool IsExclusiveToDalteLor(string assetUnique, string ipAddress, string macAddress, IDbContext dbContext, out string matchReason, out int? matchedAssetId)
        {
            if (!PreCheck(dbContext))
            {
                matchReason = null;
                matchedAssetId = null;
                return false;
            }

            // The result is a set of flags, one per field that matched.
            var result = _echoGroupRepository.GetExclusiveMatches(assetUnique, ipAddress, macAddress, dbContext, out matchedAssetId);
            if (result == 0)
            {
                matchReason = null;
                matchedAssetId = null;
                return false;
            }

            if (matchedAssetId is null)
            {
                matchReason = null;
                return false;
            }
            
            var matches = new List<string>(3);
            // Each set flag adds one part in a fixed order: HostName and MacAddress set gives
            // "Hostname: PC01, MAC address: 00-11-22-33-44-55".
            if ((result & DalteLorExclusiveMatchField.HostName) == DalteLorExclusiveMatchField.HostName)
            {
                matches.Add("Hostname: " + assetUnique);
            }

            if ((result & DalteLorExclusiveMatchField.IpAddress) == DalteLorExclusiveMatchField.IpAddress)
            {
                matches.Add("IP address: " + ipAddress);
            }

            if ((result & DalteLorExclusiveMatchField.MacAddress) == DalteLorExclusiveMatchField.MacAddress)
            {
                matches.Add("MAC address: " + macAddress);
            }

            matchReason = string.Join(", ", matches);
            return true;
        }
        
        /// <summary>
        /// The lock guards only reading and writing the cached fields, not the repository call, so
        /// callers that find the cache expired at the same time can each run the query, and the
        /// last one to finish sets the cache.
        /// </summary>
        private bool PreCheck(IDbContext context)
        {
            lock (_exclusiveCacheLock)
            {
                // TickCount64 counts milliseconds since system start and only moves forward, so
                // clock changes don't affect expiry; the starting value of 0 makes the first call
                // always query.
                if (Environment.TickCount64 < _nextExclusiveCheckAt)
                    return _anyExclusiveGroupExists;
            }

            bool anyExclusiveGroupExists = _echoGroupRepository.AnyExclusiveGroupExists(context);

            lock (_exclusiveCacheLock)
            {
                _anyExclusiveGroupExists = anyExclusiveGroupExists;
                // Expiry is now plus five minutes in milliseconds: a check at tick 1,000,000 is
                // reused until tick 1,300,000.
                _nextExclusiveCheckAt = Environment.TickCount64 + (long)_exclusiveCacheTtl.TotalMilliseconds;
            }

            return anyExclusiveGroupExists;
        }

        private readonly object _exclusiveCacheLock = new object();
        private bool _anyExclusiveGroupExists = false;
        private long _nextExclusiveCheckAt = 0;
        private static readonly TimeSpan _exclusiveCacheTtl = TimeSpan.FromMinutes(5);

        public bool IsPerformanceScanningNotAllowed(string assetUnique, string ipAddress, string macAddress, IDbContext context)
        {
            return _echoGroupRepository.IsPerformanceScanningNotAllowed(assetUnique, ipAddress, macAddress, context);
        }

        public bool IsUpdateScanserverEnabled(System.Guid groupId, IDbContext context)
        {
            return _echoGroupRepository.IsUpdateScanserverEnabled(groupId, context);
        }
    }
}
