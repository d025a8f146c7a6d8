/*
 * Extends the SnmpSharpNet Pdu so that every constructor sets the request id to a random
 * non-negative number from one static Random shared by all instances.
 */
using System;
using System.Runtime.InteropServices;

namespace PrineMex.Domain {
    [ComVisible(false)]
    public class FixedPdu : SnmpSharpNet.Pdu {
        static readonly Random random = new Random();

        public FixedPdu() {
            _requestId.Value = random.Next();
        }

        public FixedPdu(SnmpSharpNet.PduType type) : base(type) {
            _requestId.Value = random.Next();
        }

        public FixedPdu(SnmpSharpNet.VbCollection vbs) : base(vbs) {
            _requestId.Value = random.Next();
        }
    }

}
