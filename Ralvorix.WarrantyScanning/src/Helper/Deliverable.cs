/*
 * Holds an identifier and a name as plain strings; both start null and are returned exactly as
 * set, with no trimming or checks.
 */
namespace Ralvorix.WarrantyScanning.Helper
{
    public class Deliverable
    {
        private string _deliverableIdentifier;
        private string _deliverableName;

        public string deliverableIdentifier
        {
            get { return _deliverableIdentifier; }
            set { _deliverableIdentifier = value; }
        }

        public string deliverableName
        {
            get { return _deliverableName; }
            set { _deliverableName = value; }
        }
    }
}
