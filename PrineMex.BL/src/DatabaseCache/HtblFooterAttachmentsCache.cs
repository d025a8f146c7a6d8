/*
 * Caches footer attachment lists read by one stored procedure. Every row becomes a
 * CachedFooterAttachments tagged FilterType.Host and holding the row's Attachments value, with a
 * database null turned into a plain value.
 */
using System;
using System.Data;

using PrineMex.Domain.Helpdesk.Enums;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;
using PrineMex.DL.Infrastructure;
// ReSharper disable once CheckNamespace

namespace PrineMex.BL.DatabaseCache
{
    public class HtblFooterAttachmentsCache : SimpleDataCache<int, CachedFooterAttachments>
    {
        public HtblFooterAttachmentsCache()
        {
        }

        protected override DataTable LoadData(IDbConnection conn)
        {
            return DB.Instance.ExecuteDataset(conn, "spv_Server_Load_HtblFooterAttachments", Array.Empty<IDbDataParameter>());
        }

        protected override CachedFooterAttachments CreateData(DataRow data)
        {
            return new CachedFooterAttachments(FilterType.Host, Utils.FixDbNull<string>(data["Attachments"]));
        }
    }
}
