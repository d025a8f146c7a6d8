/*
 * Abstract SNMP client base: subclasses supply the version, a validity flag, and the Get and
 * GetBulk calls that send requests. This class builds requests on top of those calls. The
 * single-OID Get goes through the list Get, which packs all OIDs into one Get PDU. Walk sends
 * requests repeatedly from a root OID, using the last OID received as the start of the next
 * request. It stops when a reply leaves the root's subtree, reaches end of MIB view or comes back
 * empty. Timeout is only stored here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SnmpSharpNet;
using System.Runtime.InteropServices;

namespace PrineMex.Domain {
    [ComVisible(false)]
    public abstract class SnmpProvider {

        protected SnmpProvider(int timeout) {
            Timeout = timeout;
        }

        public abstract bool Valid { get; }

        public abstract SnmpVersion Version { get; }

        public AsnType Get(string oid, string context = "")
        {
            var oidl = new SnmpSharpNet.Oid(oid);
            var res = Get(new List<SnmpSharpNet.Oid>() { oidl }, context);
            // Returns null when the reply is null or lacks the requested OID.
            return res != null && res.ContainsKey(oidl) ? res[oidl] : null;
        }

        public Dictionary<SnmpSharpNet.Oid, AsnType> Get(List<SnmpSharpNet.Oid> oidList, string context = "")
        {
            var pdu = new FixedPdu(PduType.Get);
            // A null or empty list returns an empty dictionary without sending anything, and the
            // PDU built above is discarded.
            if (oidList == null || oidList.Count == 0) return new Dictionary<SnmpSharpNet.Oid, AsnType>();

            foreach (var oid in oidList) {
                pdu.VbList.Add(oid);
            }

            return Get(pdu, context);
        }

        public abstract Dictionary<SnmpSharpNet.Oid, AsnType> Get(Pdu pdu, string context = "");

        public abstract Dictionary<SnmpSharpNet.Oid, AsnType> GetBulk(string root, int expectedSize = 20);

        public Dictionary<SnmpSharpNet.Oid, AsnType> Walk(SnmpSharpNet.Oid root, string context = "", int expectedSize = 20)
        {
            // Version 1 has no GetBulk, so GetNext returns one successor per request. Later
            // versions ask for expectedSize + 1 rows, capped at 100: the default 20 gives 21,
            // while 500 gives 100.
            var pdu = Version == SnmpVersion.Ver1 ? new FixedPdu(PduType.GetNext) : new FixedPdu() {
                Type = PduType.GetBulk,
                MaxRepetitions = Math.Min(expectedSize + 1, 100),
                NonRepeaters = 0
            };
            var lastOid = (SnmpSharpNet.Oid)root.Clone();
            var result = new Dictionary<SnmpSharpNet.Oid, AsnType>();
            while (lastOid != null) {
                // Each round sends a new request id, one higher than the last, unless the id is
                // zero.
                if (pdu.RequestId != 0) {
                    pdu.RequestId += 1;
                }
                pdu.VbList.Clear();
                pdu.VbList.Add(lastOid);

                var res = Get(pdu, context);
                if (res != null && res.Count > 0) {
                    foreach (var key in res) {
                        // A returned OID outside the subtree, equal to the previous one, or marked
                        // end of MIB view clears lastOid and ends the loop. Entries already
                        // collected are kept.
                        if (root.IsRootOf(key.Key) && lastOid != key.Key && key.Value.Type != SnmpConstants.SMI_ENDOFMIBVIEW) {
                            lastOid = key.Key;
                            // Skips OIDs already collected, so repeated rows are stored once.
                            if (!result.ContainsKey(key.Key)) {
                                result.Add(key.Key, key.Value);
                            }
                        } else {
                            lastOid = null;
                            break;
                        }
                    }
                } else {
                    // A null or empty reply ends the walk and returns what was gathered so far.
                    break;
                }
            }
            return result;
        }

        public Dictionary<SnmpSharpNet.Oid, AsnType> Walk(string root, string context = "", int expectedSize = 20) {
            return Walk(new SnmpSharpNet.Oid(root), context, expectedSize);
        }

        public int Timeout { get; set; }
    }
}
