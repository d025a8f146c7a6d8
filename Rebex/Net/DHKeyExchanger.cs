/*
 * Runs the client side of an SSH Diffie-Hellman key exchange over a fixed group sized by the
 * constructor's modulus bit count. NegotiateKey loads the group parameters, sends the client value
 * in a KexDhInit packet, reads the KexDhReply, and turns the server value into a shared-secret
 * hasher. It then serializes the identification strings, both key-exchange packets, the host key
 * and both public values, and hashes them into the session id. The base class checks the server's
 * signature against that id, and the hasher, session id and host key are returned through out
 * parameters.
 */
using System;
using System.IO;

using Rebex.Security.Cryptography;

namespace Rebex.Net
{
    class DHKeyExchanger : SshKeyExchanger
    {
        private readonly int m_modulusBits;
        private readonly HashingAlgorithmId m_hashAlgorithmId;

        public DHKeyExchanger(int modulusBits, string algo, HashingAlgorithmId hashAlgorithmId) : base(algo)
        {
            this.m_modulusBits = modulusBits;
            this.m_hashAlgorithmId = hashAlgorithmId;
        }

        public override void NegotiateKey(SshSession session, byte[] clientIdentification, byte[] serverIdentification, byte[] clientKeyExchangePacket, byte[] serverKeyExchangePacket, out SshKeyHasher keyDeriver, out byte[] sessionId, out SshPublicKey hostKey)
        {
            session.Log(LogLevel.Debug, "Negotiating key.");

            KeyAgreementAlgorithm bf_dh = new KeyAgreementAlgorithm();
            byte[] clientContrib;
            byte[] hostKeyBytes;
            byte[] serverContrib;
            byte[] sshSignResult;
            try
            {
                // The group depends only on m_modulusBits, and selectedSize is read back from the
                // imported key, so the log shows the size actually in use.
                DiffieHellmanParameters p = KeyAgreementAlgorithm.GetDhParameters(this.m_modulusBits);
                bf_dh.ImportKey(p);

                int minimumSize = session.Parameters.MinimumDiffieHellmanKeySize;
                int selectedSize = bf_dh.KeySize;
                session.Log(LogLevel.Debug, "Using {0}-bit Diffie-Hellman prime (minimum allowed size is {1} bits).", selectedSize, minimumSize);

                // The value is normalized once here, so the bytes sent to the server are the same
                // bytes written into the exchange hash below.
                clientContrib = FormatMpInt(bf_dh.Encrypt(new byte[0]));
                KexDhInitMessage initPacket = new KexDhInitMessage(clientContrib);
                session.WritePacket(initPacket, true);

                // ReadPacket is told which message number to expect, so the reply parser below
                // only sees a KexDhReply payload.
                byte[] responsePacket = session.ReadPacket((byte)SshMessageNumber.KexDhReply);
                KexDhReplyMessage reply = new KexDhReplyMessage(responsePacket, 0, responsePacket.Length, EncodingTools.ASCII);
                sshSignResult = reply.GetSignature();
                hostKeyBytes = reply.GetHostKey();
                serverContrib = reply.GetServerValue();
                // The server's value goes through Decrypt to give the shared value, which is
                // normalized as an mpint before the hasher stores it.
                byte[] serverContribResult = FormatMpInt(bf_dh.Decrypt(serverContrib));

                keyDeriver = new SshSharedSecretHasher(this.m_hashAlgorithmId, serverContribResult);
            }
            finally
            {
                // Disposal runs even when a packet read or parse throws, and keyDeriver already
                // holds its own copy of the derived bytes.
                if (bf_dh != null) ((IDisposable) bf_dh).Dispose();
            }

            // verify signature

            session.Log(LogLevel.Debug, "Validating signature.");
            // The order of these fields must match what the server hashed, otherwise the signature
            // check fails.
            MemoryStream hostKeyStream = new MemoryStream();
            WriteByteArray(hostKeyStream, clientIdentification);
            WriteByteArray(hostKeyStream, serverIdentification);
            WriteByteArray(hostKeyStream, clientKeyExchangePacket);
            WriteByteArray(hostKeyStream, serverKeyExchangePacket);
            WriteByteArray(hostKeyStream, hostKeyBytes);
            WriteByteArray(hostKeyStream, clientContrib);
            WriteByteArray(hostKeyStream, serverContrib);

            sessionId = keyDeriver.ComputeHash(hostKeyStream.ToArray(), null);
            SshException ve = this.ValidateSignature(hostKeyBytes, sessionId, sshSignResult, out hostKey);
			// ValidateSignature returns an invalid-signature error instead of throwing it, so the
			// exception is raised here.
			if (ve != null) throw ve;
        }

    }
}
