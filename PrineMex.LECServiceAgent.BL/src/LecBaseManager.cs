/*
 * Holds one enabled flag that callers read and set, with no other behavior.
 */
namespace PrineMex.LECServiceAgent.BL
{
    public class LecBaseManager
    {
        private bool _isEnabled;

        public LecBaseManager()
        {
        }

        public bool IsEnabled { get => _isEnabled; set => _isEnabled = value; }
    } 
}
