/*
 * One captured protocol detail of a device: protocol, message type, data text and a dirty flag,
 * plus an Id that CaptureDetails uses to order trimming.
 */
namespace Ralvorix.PassiveScanning.Domain
{
    public class CaptureDetailsData
    {
        public CaptureDetailsData(CaptureProtocol protocol, int messageType, string data, bool isDirty)
        {
            this.Protocol = protocol;
            this.MessageType = messageType;
            this.Data = data;
            this.IsDirty = isDirty;
        }

        /// <summary>
        /// Not set by the constructor and stays 0 until assigned; CaptureDetails removes clean
        /// details with the lowest Id first.
        /// </summary>
        private int _id;
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        private CaptureProtocol _protocol;
        public CaptureProtocol Protocol
        {
            get { return _protocol; }
            set { _protocol = value; }
        }

        private int _messageType;
        public int MessageType
        {
            get { return _messageType; }
            set { _messageType = value; }
        }

        private string _data;
        public string Data
        {
            get { return _data; }
            set { _data = value; }
        }

        /// <summary>
        /// True for a detail not yet processed; CaptureDetails never trims dirty entries and
        /// returns them from GetDirtyOrNewDetails.
        /// </summary>
        private bool _isDirty;
        public bool IsDirty
        {
            get { return _isDirty; }
            set { _isDirty = value; }
        }
    }
}
