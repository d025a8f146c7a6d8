/*
 * Runs the client side of an SSH elliptic-curve Diffie-Hellman key exchange on a named curve.
 * NegotiateKey generates an ephemeral key pair, swaps public values through KexDhInit and
 * KexDhReply packets, and chooses a hasher depending on whether the key agreement yields the raw
 * shared secret or only a deriver. The exchange-hash fields are serialized in the same order as
 * the finite-field exchanger and hashed into the session id, which the server's signature must
 * verify. With the deriver-based hasher, a second secret-length setting is tried when the first
 * signature check fails.
 */
using System.IO;

using Rebex.Security.Cryptography;

namespace Rebex.Net
{
    class ECDHKeyExchanger : SshKeyExchanger
    {
        private readonly string m_curveName;
        private readonly HashingAlgorithmId m_hashAlgorithmId;
        /// <summary>
        /// This is the curve size in bits, and it is used only to size the secret for the
        /// deriver-based hasher.
        /// </summary>
        private readonly int m_keySize;

        public ECDHKeyExchanger(string algo, string curveName, HashingAlgorithmId hashAlgorithmId, int keySize) : base(algo)
        {
            this.m_curveName = curveName;
            this.m_hashAlgorithmId = hashAlgorithmId;
            this.m_keySize = keySize;
        }

        public override void NegotiateKey(SshSession session, byte[] clientIdentification, byte[] serverIdentification, byte[] clientKeyExchangePacket, byte[] serverKeyExchangePacket, out SshKeyHasher keyDeriver, out byte[] sessionId, out SshPublicKey hostKey)
        {
            session.Log(LogLevel.Debug, "Negotiating key.");

            byte[] clientContrib;
            byte[] sshHostKey;
            byte[] serverContrib;
            byte[] sshSignResult;
            using (KeyAgreementAlgorithm bf_ecdh = new KeyAgreementAlgorithm())
            {
                // The key pair exists only for this exchange and is disposed when the using block
                // ends.
                bf_ecdh.GenerateKey(AsymmetricKeyAlgorithmId.ECDH, this.m_curveName, 0);

                // Unlike the finite-field exchanger, the public key is sent and hashed as
                // returned, without mpint normalization.
                clientContrib = bf_ecdh.GetPublicKey();
                KexDhInitMessage initPacket = new KexDhInitMessage(clientContrib);
                session.WritePacket(initPacket, true);

                byte[] responsePacket = session.ReadPacket((byte)SshMessageNumber.KexDhReply);
                KexDhReplyMessage reply = new KexDhReplyMessage(responsePacket, 0, responsePacket.Length, EncodingTools.ASCII);
                sshHostKey = reply.GetHostKey();
                serverContrib = reply.GetServerValue();
                sshSignResult = reply.GetSignature();

                // The deriver is built from the server's public value, and its runtime type
                // decides which hasher is used below.
                KeyMaterialDeriver deriver = bf_ecdh.GetKeyMaterialDeriver(serverContrib);
				// Two derivers are possible. One exposes the raw shared secret, which is fed to
				// SshSharedSecretHasher. The other is a native CNG deriver that only produces derived
				// material.
				SharedSecretKeyMaterialDeriver custom = deriver as SharedSecretKeyMaterialDeriver;
				if (custom == null)
					keyDeriver = new SshKeyMaterialHasher(deriver, this.m_hashAlgorithmId);
				else
				{
					// The secret is reversed, so SshSharedSecretHasher receives it in the opposite byte
					// order from SharedSecret.
					byte[] bSecret = ArrayTools.ReverseByteArray(custom.SharedSecret);
					keyDeriver = new SshSharedSecretHasher(this.m_hashAlgorithmId, bSecret);
				}
            }

            // verify signature
            session.Log(LogLevel.Debug, "Validating signature.");
            MemoryStream hostKeyStream = new MemoryStream();
            WriteByteArray(hostKeyStream, clientIdentification);
            WriteByteArray(hostKeyStream, serverIdentification);
            WriteByteArray(hostKeyStream, clientKeyExchangePacket);
            WriteByteArray(hostKeyStream, serverKeyExchangePacket);
            WriteByteArray(hostKeyStream, sshHostKey);
            WriteByteArray(hostKeyStream, clientContrib);
            WriteByteArray(hostKeyStream, serverContrib);

            // This is non-null only when the branch above chose SshKeyMaterialHasher.
            SshKeyMaterialHasher ncCngKeyDeriver = keyDeriver as SshKeyMaterialHasher;
            if (ncCngKeyDeriver != null)
            {
                session.Log(LogLevel.Debug, "Using MS CNG key material deriver.");

                // Bits are rounded up to whole bytes: 256 gives 32, 384 gives 48, 521 gives 528/8
                // = 66.
                int size = (this.m_keySize + 7) / 8;
                // The first attempt uses -1 as the second argument, and a valid signature returns
                // early with sessionId and hostKey already set.
                ncCngKeyDeriver.SetSecretLength(size, -1);
                sessionId = keyDeriver.ComputeHash(hostKeyStream.ToArray(), null);
                SshException ve1 = this.ValidateSignature(sshHostKey, sessionId, sshSignResult, out hostKey);
                if (ve1 == null) return;
                // Otherwise the second argument switches to 0, and control falls through to
                // recompute the hash and validate once more.
                ncCngKeyDeriver.SetSecretLength(size, 0);
            }

            // For the raw-secret hasher, this is the only hash and the only check.
            sessionId = keyDeriver.ComputeHash(hostKeyStream.ToArray(), null);

            SshException ve2 = this.ValidateSignature(sshHostKey, sessionId, sshSignResult, out hostKey);
            if (ve2 != null)
            {
                if (ncCngKeyDeriver != null)
                {
                    session.Log(LogLevel.Info, "Signature validation failed, possibly due to unsuitable key material deriver.");
                    // Cause tags the exception so callers can tell that the deriver-based path was
                    // in use when validation failed.
                    ve2.Cause = "MicrosoftKeyDeriver";
                }
                throw ve2;
            }
        }

    }
}
