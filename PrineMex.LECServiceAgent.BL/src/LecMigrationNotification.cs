using Newtonsoft.Json;

namespace PrineMex.LECServiceAgent.BL
{
    /// <summary>
    /// A network discovery migration notice sent to the cloud as a round-trip push entity: what happens, the state
    /// it is in and how far it got (percent).
    /// </summary>
    public class LecMigrationNotification
    {
        public LecMigrationNotification(string description, string status, int progress)
        {
            Description = description;
            Status = status;
            Progress = progress;
        }

        public string Description { get; }
        public string Status { get; }
        public int Progress { get; }

        public string ToJson() => JsonConvert.SerializeObject(this);
    }
}
