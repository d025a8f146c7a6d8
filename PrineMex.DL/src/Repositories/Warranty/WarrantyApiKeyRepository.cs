/*
 * Updates warranty API key rows, which are looked up by their type. Each update method fetches the
 * first key matching the type, sets one group of fields and hands the entity to the base class's
 * UpdateAndSave using the caller's context. Request counts, scan results and status are written
 * independently of one another.
 */
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Warranty;
using PrineMex.IDL.Warranty;
using System;
using System.Collections.Concurrent;
using System.ComponentModel.DataAnnotations;
using Ralvorix.EF.Toolkit;

namespace PrineMex.DL.Repositories.Warranty
{
    public class WarrantyApiKeyRepository : RepositoryBase<WarrantyApiKey>, IWarrantyApiKeyRepository
    {
        public WarrantyApiKeyRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public void UpdateRequests(string type, int requests, IDbContext context)
        {
            var warrantyApiKeys = GetWarrantyApiKeybyType(type, context);
            // An unknown type is a silent no-op: nothing is changed or saved, and the caller gets
            // no signal.
            if (warrantyApiKeys == null)
                return;
            warrantyApiKeys.Requests = requests;
            UpdateAndSave(warrantyApiKeys, context);
        }

        public void UpdateLastScan(string type, DateTime dbDateTime, bool error, IDbContext context)
        {
            var warrantyApiKeys = GetWarrantyApiKeybyType(type, context);
            if (warrantyApiKeys == null)
                return;
            warrantyApiKeys.LastScan = dbDateTime;
            // Recording a scan also clears the Triggered flag and stores whether the scan failed.
            warrantyApiKeys.Triggered = false;
            warrantyApiKeys.Error = error;
            UpdateAndSave(warrantyApiKeys, context);
        }

        public void UpdateStatus(string type, string status, IDbContext context)
        {
            var warrantyApiKeys = GetWarrantyApiKeybyType(type, context);
            if (warrantyApiKeys == null)
                return;
            warrantyApiKeys.Status = status;
            UpdateAndSave(warrantyApiKeys, context);
        }

        /// <summary>
        /// Matches on Type through the base FirstOrDefault, so if several keys share a type, only
        /// the one it returns is updated.
        /// </summary>
        private WarrantyApiKey GetWarrantyApiKeybyType(string type, IDbContext context)
        {
            return FirstOrDefault(warrantyApiKey => warrantyApiKey.Type == type, context);
        }
    }
}
