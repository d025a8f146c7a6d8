namespace PrineMex.Domain.ActiveDirectory
{
    /// <summary>
    /// Outcome of one LDAP or LDAPS connection test; IsTested stays false when the protocol is not
    /// configured.
    /// </summary>
    public class LdapConnectionResult
    {
        public bool IsTested { get; set; }
        public bool IsSuccess { get; set; }
        public LdapConfigurationStatus Status { get; set; }
        public string Error { get; set; }
        public string ErrorCode { get; set; }
        public LdapsCertificateInfo CertificateInfo { get; set; }
        public LdapsSslInfo SslInfo { get; set; }
    }

    public enum LdapConfigurationStatus
    {
        NotTested = 0,
        Working = 1,
        Ok = Working,
        NotWorking = 2
    }

    /// <summary>
    /// The certificate an LDAPS server presented.
    /// </summary>
    public class LdapsCertificateInfo
    {
        public string FriendlyName { get; set; }
        public string Issuer { get; set; }
        public string Subject { get; set; }
        public DateTime NotBefore { get; set; }
        public DateTime NotAfter { get; set; }
        public bool HasPrivateKey { get; set; }
        public string SignatureAlgorithm { get; set; }
        public string SerialNumber { get; set; }
        public string Thumbprint { get; set; }
        public bool IsVerified { get; set; }
    }

    /// <summary>
    /// The negotiated TLS parameters of an LDAPS connection, as text.
    /// </summary>
    public class LdapsSslInfo
    {
        public string AlgorithmIdentifier { get; set; }
        public string CipherStrength { get; set; }
        public string ExchangeStrength { get; set; }
        public string Hash { get; set; }
        public string HashStrength { get; set; }
        public string KeyExchangeAlgorithm { get; set; }
        public string Protocol { get; set; }
    }
}
