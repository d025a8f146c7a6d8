/*
 * Answers, for a given table name, whether that table is blacklisted.
 */
namespace PrineMex.IDL.DBProducer
{
    public interface IAssetJournalTrackerBlackList
    {
        bool IsBlackListed(string tableName);
    }
}
