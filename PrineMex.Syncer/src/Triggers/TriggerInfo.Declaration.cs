namespace PrineMex.Syncer.Triggers;

public static partial class TriggerInfo
{
}
