namespace PrineMex.Domain.Recognition
{
    /// <summary>
    /// Captured identification data (protocol, message type, payload) of a device or an asset,
    /// by MAC address; dirty until it has been sent for recognition.
    /// </summary>
    public interface IFingerPrint
    {
        int Id { get; set; }
        string MacAddress { get; set; }
        int Protocol { get; set; }
        int MessageType { get; set; }
        string Data { get; set; }
        bool IsDirty { get; set; }
        DateTime LastChanged { get; set; }

        /// <summary>The kind of data held: the protocol, an ESXi scan counted as vCenter.</summary>
        long Category => Protocol == (int)AgentlessType.Esxi ? (long)FingerprintCategory.CSVCenter : Protocol;

        DateTime LastActivityUtcTimestamp => LastChanged;

        string CreateLoggingMessage(string message) => $"{message} (fingerprint of {MacAddress}, protocol {Protocol})";
    }
}
