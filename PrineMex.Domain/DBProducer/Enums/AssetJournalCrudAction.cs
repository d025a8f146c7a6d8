/*
 * Codes for journaled asset changes; each bulk code is ten times its single-row code.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain.DBProducer.Enums
{
    [ComVisible(false)]
    public enum AssetJournalCrudAction
    {
        Insert = 1,

        Update = 2,

        Delete = 3,

        BulkInsert = 10,

        BulkUpdate = 20,

        BulkDelete = 30
    }
}
