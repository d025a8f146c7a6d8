/*
 * Reads SNMP v1 or v2 values from one device address and port through SnmpSharpNet's SimpleSnmp,
 * using the stored password as the community string. Get sends the whole PDU once. For v1 only,
 * when that returns null, it repeats the request one binding at a time and merges the answers.
 * GetBulk walks a subtree with repeated v2 bulk requests, each one starting at the last OID of the
 * previous batch. Every call builds its own SimpleSnmp, so calls share no session state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrineMex.Domain;
using PrineMex.Logging;
using PrineMex.Utilities.ELinq;
using SnmpSharpNet;

namespace PrineMex.SnmpScanning
{
    public class SnmpV1V2Provider : SnmpProvider
    {
        private readonly SnmpVersion _version;
        private readonly string _password;
        private readonly string _ip;
        private readonly int _port;

        public SnmpV1V2Provider(SnmpVersion version, string ip, string password, int timeout = 4000, int port=161) : base(timeout)
        {
            _version = version;
            _ip = ip;
            _password = password;
            _port = port;
        }

        public override SnmpVersion Version => _version;
    
        public override Dictionary<Oid, AsnType> Get(Pdu pdu, string context = "")
        {
            // A non-blank context is appended to the community: password "public" with context
            // "vlan5" gives "public@vlan5", while a blank context leaves "public".
            var password = string.IsNullOrWhiteSpace(context) ? _password : $"{_password}@{context}";
            var snmp = new SimpleSnmp(_ip, _port,  password){Timeout = Timeout};
            Logger.LogSection(LogSection.GENERAL, LogLevel.CRITICAL_DEBUG, $"Performing an SNMP request. SNMP Version: {Version}, OID's: {string.Join(", ", pdu.VbList.Select(e=>e.Oid.ToString()))}");
            var responseData = snmp.Get(Version, pdu);
            // Any non-null answer is returned as it is, and for v2 a null answer is returned too;
            // only a failed v1 request goes on to the per-binding retry.
            if (responseData != null || _version != SnmpVersion.Ver1)
            {
                return responseData;
            }
            var fallbackSucceed = false;
            responseData = new Dictionary<Oid, AsnType>();
            // The clone is reused for every binding: each pass clears its list and refills it with
            // a single binding.
            var fallbackPdu = (Pdu)pdu.Clone();
            foreach (Vb variableBinding in pdu)
            {
                fallbackPdu.VbList.Clear();
                fallbackPdu.VbList.Add(variableBinding);
                Logger.LogSection(LogSection.GENERAL, LogLevel.CRITICAL_DEBUG, $"Performing an SNMP fallback request. SNMP Version: {Version}, OID's: {string.Join(", ", pdu.VbList.Select(e=>e.Oid.ToString()))}");
                var variableBindingResponseData = snmp.Get(Version, fallbackPdu);
                // Example: with three OIDs where only the second gets no answer, the result is
                // {oid1: value, oid2: null, oid3: value}, so a key whose request failed is kept
                // with null.
                if (variableBindingResponseData != null && variableBindingResponseData.ContainsKey(variableBinding.Oid))
                {
                    responseData.Add(variableBinding.Oid, variableBindingResponseData[variableBinding.Oid]);
                    fallbackSucceed = true;
                }
                else
                {
                    responseData.Add(variableBinding.Oid, null);
                }
            }

            // If no single-binding request succeeded, null is returned, the same as for the failed
            // combined request.
            return fallbackSucceed ? responseData : null;
        }
        public override bool Valid
        {
            get
            {
                var snmp = new SimpleSnmp(_ip, _port,  _password){Timeout = Timeout};
                return snmp.Valid;
            }
        }

        public override Dictionary<Oid,AsnType> GetBulk(string root,  int expectedSize = 20)
        {
            var bulkOid = root;
            var olSize = 0;
            var result = new Dictionary<Oid, AsnType>();
            var session = new SimpleSnmp(_ip, _port, _password);
            var taskId = Guid.NewGuid();
            Logger.LogSection(LogSection.GENERAL, LogLevel.CRITICAL_DEBUG,
                $"Starting Bulk retrieval for $root {root} with expected size of {expectedSize}. TaskId:{taskId}");
            do
            {
                olSize = result.Count;
                var found = session.GetBulk(new[] { bulkOid }, SnmpVersion.Ver2); 
                if (found?.Count > 0)
                {
                    bulkOid = found.Last().Key.ToString();
                    // The filter keeps only the root itself and OIDs inside its subtree.
                    var bulk = found.Where(e => e.Key.ToString() == root || e.Key.ToString().StartsWith(root + ".", StringComparison.Ordinal));
                    found = bulk.ToDictionary(e => e.Key, e => e.Value);
                    result.AddRange(found, true);
                }
            } while (result.Count < expectedSize && olSize < result.Count);
            Logger.LogSection(LogSection.GENERAL, LogLevel.CRITICAL_DEBUG,
                $"Finished Bulk retrieval with {result.Count} elements found. TaskId:{taskId}");
            return result;
        }
    }
}
