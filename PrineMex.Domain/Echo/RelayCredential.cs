namespace PrineMex.Domain.Echo
{
    /// <summary>
    /// What this scan server authenticates to the relay with: the key it is known by there (its asset key) and the shared secret
    /// (null when no relay is configured).
    /// </summary>
    public class RelayCredential
    {
        public Guid RelayKey { get; }
        public string Secret { get; }

        public RelayCredential(Guid relayKey, string secret)
        {
            RelayKey = relayKey;
            Secret = secret;
        }
    }
}
