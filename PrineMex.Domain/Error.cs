/*
 * Holds one scanning error record: a numeric error type, a message and the scan server name. The
 * second constructor fills all three and stores the ScanningErrorType as its integer value.
 */
using System.Runtime.InteropServices;
using Ralvorix.Scanning;

namespace PrineMex.Domain
{
    [ComVisible(false)]
    public class Error
    {
        public int ErrorId { get; set; }

        public int ErrorType { get; set; }

        public string Errormsg { get; set; }

        public string Scanserver { get; set; }

        public Error() { }

        public Error(ScanningErrorType errorType, string errormsg, string scanserver)
        {
            this.ErrorType = (int)errorType;
            this.Errormsg = errormsg;
            this.Scanserver = scanserver;
        }
    }
}
