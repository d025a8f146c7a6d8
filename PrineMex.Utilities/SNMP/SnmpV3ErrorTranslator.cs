namespace PrineMex.Utilities.SNMP
{
    public static class SnmpV3ErrorTranslator
    {
        /// <summary>
        /// What a report counter (as SNMPV3ReportError names it) means for the scan's settings.
        /// </summary>
        public static string MakeErrorHumanReadable(string error)
        {
            switch (error)
            {
                case "usmStatsUnsupportedSecLevels": return "The device does not support the requested security level (authentication/privacy).";
                case "usmStatsNotInTimeWindows": return "The request fell outside the device's time window; engine boots/time must be synchronized.";
                case "usmStatsUnknownUserNames": return "The device does not know the SNMPv3 user name.";
                case "usmStatsUnknownEngineIDs": return "The device does not know the engine ID used; engine discovery is needed.";
                case "usmStatsWrongDigests": return "Authentication failed: wrong authentication password or protocol.";
                case "usmStatsDecryptionErrors": return "Decryption failed: wrong privacy password or protocol.";
                case "snmpUnknownSecurityModels": return "The device does not support the security model used.";
                case "snmpInvalidMsgs": return "The device rejected the message as invalid.";
                case "snmpUnknownPDUHandlers": return "The device has no handler for this request type.";
                case "snmpUnavailableContexts": return "The requested context is not available on the device.";
                case "snmpUnknownContexts": return "The device does not know the requested context.";
                default: return string.IsNullOrEmpty(error) ? "The device sent a report without an error counter." : "The device reported " + error + ".";
            }
        }
    }
}
