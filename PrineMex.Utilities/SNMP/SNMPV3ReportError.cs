using SnmpSharpNet;

namespace PrineMex.Utilities.SNMP
{
    /// <summary>
    /// Names the error an SNMPv3 Report PDU carries: the counter its first variable binding reports
    /// (RFC 3412, 3413, 3414).
    /// </summary>
    public static class SNMPV3ReportError
    {
        private static readonly Dictionary<string, string> CounterNames = new()
        {
            ["1.3.6.1.6.3.15.1.1.1.0"] = "usmStatsUnsupportedSecLevels",
            ["1.3.6.1.6.3.15.1.1.2.0"] = "usmStatsNotInTimeWindows",
            ["1.3.6.1.6.3.15.1.1.3.0"] = "usmStatsUnknownUserNames",
            ["1.3.6.1.6.3.15.1.1.4.0"] = "usmStatsUnknownEngineIDs",
            ["1.3.6.1.6.3.15.1.1.5.0"] = "usmStatsWrongDigests",
            ["1.3.6.1.6.3.15.1.1.6.0"] = "usmStatsDecryptionErrors",
            ["1.3.6.1.6.3.11.2.1.1.0"] = "snmpUnknownSecurityModels",
            ["1.3.6.1.6.3.11.2.1.2.0"] = "snmpInvalidMsgs",
            ["1.3.6.1.6.3.11.2.1.3.0"] = "snmpUnknownPDUHandlers",
            ["1.3.6.1.6.3.12.1.4.0"] = "snmpUnavailableContexts",
            ["1.3.6.1.6.3.12.1.5.0"] = "snmpUnknownContexts",
        };

        /// <summary>
        /// The counter name, or the OID itself when it is no known counter; "" for a packet without bindings.
        /// </summary>
        public static string TranslateError(SnmpV3Packet answer)
        {
            var oid = answer?.Pdu?.VbList.FirstOrDefault()?.Oid?.ToString();
            if (string.IsNullOrEmpty(oid))
                return string.Empty;
            return CounterNames.TryGetValue(oid, out var name) ? name : oid;
        }
    }
}
