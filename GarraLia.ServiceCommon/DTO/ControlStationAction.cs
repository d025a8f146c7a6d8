namespace GarraLia.ServiceCommon.DTO
{
    /// <summary>
    /// An action queued by the control station: its name (RUN_BACKUP, UPDATE_POLICY, ...) and its
    /// parameters as JSON.
    /// </summary>
    public class ControlStationAction
    {
        public long Id { get; set; }
        public string Action { get; set; }
        public string JsonParams { get; set; }
    }

    public class RunBackupAction
    {
        // The backup set.
        public long Id { get; set; }
        public long TaskId { get; set; }
    }

    public class StartWebSocketAction
    {
        public string ConnectSynchroId { get; set; }
    }

    public class ChangeWorkSpaceAction
    {
        public string WorkSpace { get; set; }
    }
}
