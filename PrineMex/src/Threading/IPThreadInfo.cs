/*
 * Holds one scan target address together with the number and name of the thread handling it, with
 * GetThreadId giving a zero-padded id for display.
 */
using System.Collections.Concurrent;

namespace PrineMex.Threading
{
    public class IPThreadInfo
    {
        private global::PrineMex.Utilities.BaseClasses.IpAddressToScan _NewScanIp;
        private int _ThreadId;
        private string _ThreadName;

        public IPThreadInfo()
        {
        }

        public global::PrineMex.Utilities.BaseClasses.IpAddressToScan NewScanIp
        {
            get { return _NewScanIp; }
            set { _NewScanIp = value; }
        }

        public int ThreadId
        {
            get { return _ThreadId; }
            set { _ThreadId = value; }
        }
        public string ThreadName
        {
            get { return _ThreadName; }
            set { _ThreadName = value; }
        }

        /// <summary>
        /// Pads the id to three characters: 7 gives "007" and 42 gives "042", while 123 and 1234
        /// stay as they are. The minus sign counts toward the length, so -5 gives "0-5".
        /// </summary>
        public string GetThreadId()
        {
            switch (ThreadId.ToString().Length)
            {
                case 1:
                    return "00" + ThreadId.ToString();
                case 2:
                    return "0" + ThreadId.ToString();
                default:
                    return ThreadId.ToString();
            }

        }
    }
}
