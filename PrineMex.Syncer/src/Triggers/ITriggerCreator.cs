// The interfaces of the trigger creators (TriggerCreator and its factory) and of the table they are built for (071's
// SyncerTableInfo implements it).
namespace PrineMex.Syncer.Triggers
{
    public interface ITableInfo
    {
        IEnumerable<string> GetPrimaryKeyColumns();
        IEnumerable<string> GetColumns();
        string SchemaName { get; }
        string TableName { get; }
        bool CanUseTriggerTables { get; }
    }

    public interface ITriggerCreator
    {
        IEnumerable<TriggerCreationInfo> TriggersCreationInfo { get; }
        void Init(ITableInfo table, IEnumerable<TriggerCreationInfo> triggersCreationInfo, IList<string> fieldsToIgnore = null);
        string GetInsertTrigger(bool encrypt);
        string GetUpdateTrigger(bool encrypt);
        string GetDeleteTrigger(bool encrypt);
    }
}
