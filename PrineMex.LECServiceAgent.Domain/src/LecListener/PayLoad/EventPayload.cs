/*
 * Adds an outcome to LecPayload. Success defaults to false and Message to null, so an unpopulated
 * instance reports Success as false.
 */
namespace PrineMex.LECServiceAgent.Domain.LecListener.PayLoad
{
   public class EventPayload : LecPayload
    {
        public EventPayload()
        {

        }
        private bool _Success;
        public bool Success
        {
            get { return this._Success; }
            set { this._Success = value; }
        }

        private string _Message;
        public string Message
        {
            get { return this._Message; }
            set { this._Message = value; }
        }

    }
}
