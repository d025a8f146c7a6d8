using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Rebex.Security.Certificates;
using Rebex.Security.Cryptography.Pkcs;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// CMS signed and enveloped data of the Rebex library, written and read back through its own classes.
    /// </summary>
    public class RebexCmsTests
    {
        private static readonly byte[] Message = Encoding.ASCII.GetBytes("Inventory report for host 17");

        private static Certificate CreateCertificate()
        {
            using (RSA rsa = RSA.Create(2048))
            {
                var request = new CertificateRequest("CN=Rebex CMS test", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                using (X509Certificate2 certificate = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(1)))
                    return new Certificate(certificate.Export(X509ContentType.Pfx, "test"), "test");
            }
        }

        private static byte[] Sign(Certificate certificate)
        {
            var signed = new SignedData(new ContentInfo(Message));
            signed.SignerInfos.Add(new SignerInfo(certificate, SignatureHashAlgorithm.SHA256));
            signed.Sign();
            return signed.Encode();
        }

        private static SignedData Load(byte[] data)
        {
            return Assert.IsType<SignedData>(PkcsBase.Load(new MemoryStream(data), null, false));
        }

        [Fact]
        public void SignedMessage_LoadedBack_VerifiesWithItsCertificate()
        {
            SignedData loaded = Load(Sign(CreateCertificate()));

            SignatureValidationResult result = loaded.Validate();
            Assert.True(result.Valid, result.Status.ToString());
            Assert.Equal(Message, loaded.ContentInfo.ToArray());
            Assert.Equal(1, loaded.Certificates.Count);
        }

        [Fact]
        public void SignedMessage_ContentChanged_SignatureInvalid()
        {
            byte[] data = Sign(CreateCertificate());
            int at = data.AsSpan().IndexOf(Message);
            data[at] ^= 1;

            Assert.Equal(SignatureValidationStatus.InvalidSignature, Load(data).Validate().Status);
        }

        [Fact]
        public void CertificationRequest_SignedAndReadBack_Validates()
        {
            using (RSA rsa = RSA.Create(2048))
            {
                var subject = new DistinguishedName(new X500DistinguishedName("CN=host.example.com").RawData);
                var request = new CertificationRequest(subject, new PublicKeyInfo(rsa.ExportParameters(false)));
                var names = new SubjectAlternativeNameBuilder();
                names.AddDnsName("alt.example.com");
                request.CertificateExtensions.Add(new CertificateExtension("2.5.29.17", false, names.Build().RawData));
                request.Sign(rsa, SignatureHashAlgorithm.SHA256);
                byte[] data = request.Encode();

                var loaded = new CertificationRequest(data);
                Assert.True(loaded.Validate(subject));
                Assert.Equal(new[] { "alt.example.com" }, loaded.GetAlternativeHostnames());
                // .NET reads it as a PKCS#10 request (version 0) with a good signature
                Assert.Equal("CN=host.example.com", CertificateRequest.LoadSigningRequest(data, HashAlgorithmName.SHA256).SubjectName.Name);
            }
        }

        [Fact]
        public void EnvelopedMessage_DecryptsWithRecipientKey()
        {
            Certificate certificate = CreateCertificate();
            var enveloped = new EnvelopedData(new ContentInfo(Message));
            enveloped.RecipientInfos.Add(new KeyTransRecipientInfo(certificate));
            enveloped.Encrypt();
            byte[] data = enveloped.Encode();
            Assert.Equal(-1, data.AsSpan().IndexOf(Message));

            EnvelopedData loaded = Assert.IsType<EnvelopedData>(PkcsBase.Load(new MemoryStream(data), null, false));
            loaded.Decrypt(new CertificateStore(new[] { certificate }));

            Assert.Equal(Message, loaded.ContentInfo.ToArray());
        }
    }
}
