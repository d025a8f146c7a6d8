using System.Collections.Generic;

namespace GarraLia.ControlStation.BreadDTO
{
    /// <summary>
    /// A message of the remote browsing session: its request ids, the set and snapshot browsed, and
    /// its content (JSON text when received; items or credentials when sent).
    /// </summary>
    public class BreadMessage
    {
        public string Id { get; set; }
        public string ClientReqId { get; set; }
        public string ServerReqId { get; set; }
        public long SavesetId { get; set; }
        public long? SnapshotId { get; set; }
        public CSMessageType MessageType { get; set; }
        public dynamic Content { get; set; }

        public override string ToString()
        {
            return $"{MessageType} {Id} (client {ClientReqId}, server {ServerReqId})";
        }
    }

    public enum CSMessageType
    {
        SYNCHRO_CONNECTED,
        SYNCHRO_CLOSED,
        SYNCHRO_FAILURE,
        LIST_VOLUMES,
        VOLUMES_CONTENT,
        LIST_SELECTIONS,
        SELECTIONS_CONTENT,
        LIST_CHILDREN,
        FOLDER_CONTENT,
        LIST_SELECTED_ITEMS,
        SELECTED_ITEMS_CONTENT,
        ADD_REMOVE_SELECTION,
        ADD_REMOVE_ITEMS,
        LOGON,
        CREDENTIALS_CONTENT,
        LOGON_FAILURE,
        ERROR_CONTENT
    }

    /// <summary>
    /// A file or folder of the browsed machine; Identity is its full path.
    /// </summary>
    public interface IBreadItem
    {
        string Identity { get; set; }
        string Name { get; set; }
        bool IsFolder { get; set; }
        bool IsSelected { get; set; }
    }

    public class BreadItem : IBreadItem
    {
        public string Identity { get; set; }
        public string Name { get; set; }
        public bool IsFolder { get; set; }
        public bool IsSelected { get; set; }
    }

    /// <summary>
    /// An account to open a folder (Identity) the agent's own account can't read.
    /// </summary>
    public class BreadCredentials
    {
        public string Identity { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
    }
}
