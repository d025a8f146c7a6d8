using System;

namespace GarraLia.RemotingSharedLib.Business
{
    /// <summary>
    /// An entry of the agent's event log, shown to the user and sent to the control station.
    /// </summary>
    public class ApplicationEvent
    {
        public ApplicationEventType EventType { get; set; }
        public long? SaveSetId { get; set; }
        public string SaveSetName { get; set; }
        public DateTime Timestamp { get; set; }
        public string Message { get; set; }
        public ApplicationEventSeverity Severity { get; set; }
    }

    public enum ApplicationEventSeverity
    {
        Information,
        Warning,
        Error
    }

    public enum ApplicationEventType
    {
        Control_Station_Update,
        Control_Station_Action_RunBackup,
        Control_Station_Action_Create_Saveset,
        Control_Station_Enable_Restricted_Access,
        Control_Station_Disable_Restricted_Access,
        Control_Station_SynchroConnect,
        Control_Station_SynchroDisconnect,
        Control_Station_SynchroFailure,
        Control_Station_Action_ChangeWorkspace,
        DeleteSaveSet
    }

    /// <summary>
    /// State of a control station action as the agent reports it.
    /// </summary>
    public enum JobStatus
    {
        PENDING,
        IN_PROGRESS,
        SUCCESS,
        ERROR
    }

    public enum OperationSystemPlatform
    {
        Unknown,
        Windows,
        Linux,
        MacOS
    }
}
