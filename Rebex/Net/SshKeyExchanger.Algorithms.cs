/*
 * Base for SSH key exchangers, where concrete exchangers implement NegotiateKey and use the
 * helpers here. The constructor turns the negotiated host-key algorithm name into the key type
 * expected from the server and the hash used to verify its signature. WriteByteArray and WriteInt
 * write values in SSH wire form for the exchange hash, and FormatMpInt normalizes multiprecision
 * integers. ValidateSignature parses the server host key, checks its type and verifies the
 * signature.
 */
using System;
using System.IO;

using Rebex.Security.Certificates;

namespace Rebex.Net
{
    /// <remarks>
    /// Base class of the SSH key exchangers.
    /// </remarks>
	internal abstract class SshKeyExchanger
	{
		/// <summary>
		/// This is the key type the parsed host key must report, and it can differ from the
		/// negotiated algorithm name.
		/// </summary>
		private readonly string m_keyAlgorithmId;
        private readonly SignatureHashAlgorithm m_hashAlgorithmId;

        /// <remarks>Internal.</remarks>
        public abstract void NegotiateKey(
			SshSession session,

			byte[] clientIdentification,
			byte[] serverIdentification,
			byte[] clientKeyExchangePacket,
			byte[] serverKeyExchangePacket,

			out SshKeyHasher keyDeriver,
			out byte[] sessionId,
			out SshPublicKey hostKey);


		/// <exclude/>
		public SshKeyExchanger(string keyAlgorithmId)
		{
			const string suffix256 = "-sha256@ssh.com";

            if (!keyAlgorithmId.EndsWith(suffix256))
            {
                this.m_keyAlgorithmId = keyAlgorithmId;
                switch (keyAlgorithmId)
                {
                    case "ecdsa-sha2-nistp256":
                        this.m_hashAlgorithmId = SignatureHashAlgorithm.SHA256;
                        break;
                    case "ecdsa-sha2-nistp384":
                        this.m_hashAlgorithmId = SignatureHashAlgorithm.SHA384;
                        break;
                    case "ssh-ed25519":
                    case "ecdsa-sha2-nistp521":
                        this.m_hashAlgorithmId = SignatureHashAlgorithm.SHA512;
                        break;
                    // RSA-SHA1 is the default
                    case "rsa-sha2-256":
                        this.m_hashAlgorithmId = SignatureHashAlgorithm.SHA256;
                        // An rsa-sha2 host key blob still names itself ssh-rsa, so only the hash
                        // follows the negotiated name; keeping "rsa-sha2-256" here would make
                        // ValidateSignature throw a mismatch.
                        this.m_keyAlgorithmId = "ssh-rsa";
                        break;
                    case "rsa-sha2-512":
                        this.m_hashAlgorithmId = SignatureHashAlgorithm.SHA512;
                        this.m_keyAlgorithmId = "ssh-rsa";
                        break;
                    default:
                        // Every other name, including ssh-rsa and ssh-dss, keeps its name as the
                        // key type and is verified with SHA1.
                        this.m_hashAlgorithmId = SignatureHashAlgorithm.SHA1;
                        break;
                }
            }
            else
            {
                this.m_keyAlgorithmId = keyAlgorithmId.Substring(0, keyAlgorithmId.Length - suffix256.Length);
                this.m_hashAlgorithmId = SignatureHashAlgorithm.SHA256;
			}
		}

        /// <summary>
        /// Hashing algorithm used.
        /// </summary>
        public SignatureHashAlgorithm HashAlgorithmId => this.m_hashAlgorithmId;

        /// <remarks>Utility method.</remarks>
        protected static void WriteByteArray(Stream stream, byte[] byteArray)
		{
			// This writes a 4-byte big-endian length and then the data; for example, 3 bytes
			// become 00 00 00 03 followed by those bytes.
			byte[] lengthBuffer = BitConverter.GetBytes(byteArray.Length);
			if (BitConverter.IsLittleEndian)
			{
				Array.Reverse(lengthBuffer, 0, lengthBuffer.Length);
			}

			stream.Write(lengthBuffer, 0, lengthBuffer.Length);
			stream.Write(byteArray, 0, byteArray.Length);
		}

		/// <remarks>Utility method.</remarks>
		protected static void WriteInt(Stream stream, int integer)
		{
			// This is the same 4-byte big-endian form as the length prefix above, with no data
			// following it.
			byte[] buffer = BitConverter.GetBytes(integer);
			if (BitConverter.IsLittleEndian)
			{
				Array.Reverse(buffer, 0, buffer.Length);
			}

			stream.Write(buffer, 0, buffer.Length);
		}

        /// <remarks>Utility method.</remarks>
        protected SshException ValidateSignature(byte[] sshHostKey, byte[] signature, byte[] hash, out SshPublicKey hostKey)
        {
            switch (this.m_keyAlgorithmId)
            {
				// Certificate host keys are not compared against m_keyAlgorithmId.
				case "x509v3-sign-rsa":
				case "x509v3-sign-dss":
					Certificate cert = new Certificate(sshHostKey);
					hostKey = new SshPublicKey(cert);
					break;

                default:
					hostKey = new SshPublicKey(sshHostKey);

					// A key-type mismatch is thrown at once, while a bad signature below is
					// returned so the caller can retry or throw.
					if (hostKey.KeyAlgorithmId != this.m_keyAlgorithmId)
                        throw new SshException(SshErrors.KeyExchangeMismatch, "Host key algorithm mismatch.");

					break;
            }
            bool b = hostKey.VerifySignature(signature, hash, this.m_hashAlgorithmId);
			if (!b) return new SshException(SshErrors.KeyExchangeMismatch, "Server signature is not valid.");
			return null;
		}

		internal static byte[] FormatMpInt(byte[] value)
		{
			// For example, {0x80, 0x01} becomes {0x00, 0x80, 0x01}, while {0x7F} comes back as the
			// same array. An empty array throws IndexOutOfRangeException.
			if (value[0] < 128) return value;
			byte[] normalized = new byte[value.Length + 1];
			value.CopyTo(normalized, 1);
			return normalized;
		}
	}
}
