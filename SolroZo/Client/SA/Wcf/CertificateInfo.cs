using System;
using System.Security.Cryptography.X509Certificates;

namespace Ralvorix.Echo.Client.SA.Wcf
{
    /// <summary>
    /// A server certificate the relay channel accepts: equal when issuer, subject, serial number and
    /// thumbprint are (case-insensitively).
    /// </summary>
    public class CertificateInfo : IEquatable<CertificateInfo>
    {
        public string Issuer { get; }
        public string Subject { get; }
        public string SerialNumber { get; }
        public string Thumbprint { get; }

        public CertificateInfo(string issuer, string subject, string serialNumber, string thumbprint)
        {
            Issuer = issuer;
            Subject = subject;
            SerialNumber = serialNumber;
            Thumbprint = thumbprint;
        }

        public CertificateInfo(X509Certificate certificate)
            : this(certificate.Issuer, certificate.Subject, certificate.GetSerialNumberString(), certificate.GetCertHashString())
        {
        }

        public bool Equals(CertificateInfo other) =>
            other != null
            && string.Equals(Issuer, other.Issuer, StringComparison.OrdinalIgnoreCase)
            && string.Equals(Subject, other.Subject, StringComparison.OrdinalIgnoreCase)
            && string.Equals(SerialNumber, other.SerialNumber, StringComparison.OrdinalIgnoreCase)
            && string.Equals(Thumbprint, other.Thumbprint, StringComparison.OrdinalIgnoreCase);

        public override bool Equals(object obj) => Equals(obj as CertificateInfo);

        public override int GetHashCode() => StringComparer.OrdinalIgnoreCase.GetHashCode(Thumbprint ?? string.Empty);

        public override string ToString() => $"Issuer: {Issuer}, Subject: {Subject}, Serial: {SerialNumber}, Thumbprint: {Thumbprint}";
    }
}
