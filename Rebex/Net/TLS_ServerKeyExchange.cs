using Rebex.IO;
using Rebex.Security.Certificates;
using Rebex.Security.Cryptography;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;

namespace Rebex.Net
{
	// Server_Key_Exchange
	internal class TLS_ServerKeyExchange : TLS_Handshake
	{
		/// <summary>
		/// Holds P for Diffie-Hellman, the modulus for export RSA, and the encoded point for
		/// elliptic-curve exchanges.
		/// </summary>
		private byte[] keyP;

		/// <summary>
		/// Holds G, the export RSA exponent, or the full encoded curve parameters (type, curve id,
		/// point length, point) when curve is set.
		/// </summary>
		private byte[] keyG;

		/// <summary>
		/// Holds Y for Diffie-Hellman; for export RSA it holds the signature instead.
		/// </summary>
		private byte[] keyY;

		private byte[] signature;

		private SignatureHashAlgorithm? signatureHash;

		private KeyAlgorithm? signatureKey;

		private int? curve;

		/// <summary>
		/// When true, keyY carries the signature, so it is left out of the signed data.
		/// </summary>
		private bool exportSignature;

		public TLS_ServerKeyExchange(DiffieHellmanParameters parameters)
			: base(Handshake.ServerKeyExchange)
		{
			keyP = parameters.P;
			keyG = parameters.G;
			keyY = parameters.Y;
		}

		public TLS_ServerKeyExchange(Certificate certificate, DiffieHellmanParameters parameters, byte[] clientRandom, byte[] serverRandom, TlsProtocol protocol)
			: this(parameters)
		{
			// Below TLS 1.2 an RSA certificate signs the combined MD5SHA1 hash, and no signature
			// algorithm pair is sent.
			if (certificate.KeyAlgorithm == KeyAlgorithm.RSA)
			{
				SignatureHashAlgorithm value;
				if (protocol >= TlsProtocol.TLS12)
				{
					signatureKey = KeyAlgorithm.RSA;
					signatureHash = (value = (SignatureHashAlgorithm)4);
				}
				else
				{
					value = SignatureHashAlgorithm.MD5SHA1;
				}
				using (TlsSignatureHash hash = new TlsSignatureHash(value))
				{
					HashParameters(hash, clientRandom, serverRandom);
					signature = certificate.SignHash(hash.GetHash(), value, true);
					return;
				}
			}
			// A certificate that is not RSA is signed with SHA-1, and the signature is DSA-encoded
			// before sending.
			if (protocol >= TlsProtocol.TLS12)
			{
				signatureKey = KeyAlgorithm.DSA;
				signatureHash = SignatureHashAlgorithm.SHA1;
			}
			IHashTransform iHashTransform = new HashingAlgorithm(HashingAlgorithmId.SHA1).CreateTransform();
			HashParameters(iHashTransform, clientRandom, serverRandom);
			byte[] dsaSignature = certificate.SignHash(iHashTransform.GetHash(), SignatureHashAlgorithm.SHA1, true);
			signature = CryptoHelper.EncodeSignature(dsaSignature, KeyAlgorithm.DSA);
		}

		public TLS_ServerKeyExchange(Certificate certificate, RSAParameters parameters, byte[] clientRandom, byte[] serverRandom, TlsProtocol protocol)
			: base(Handshake.ServerKeyExchange)
		{
			// Export RSA key exchange is refused from TLS 1.1 on.
			if (protocol >= TlsProtocol.TLS11)
			{
				throw new TlsException(AlertDescription.InternalError, "Unsupported cipher suite.");
			}
			keyP = parameters.Modulus;
			keyG = parameters.Exponent;
			using (TlsSignatureHash hash = new TlsSignatureHash(SignatureHashAlgorithm.MD5SHA1))
			{
				HashParameters(hash, clientRandom, serverRandom);
				// The signature goes into keyY, so it is sent as the third length-prefixed field.
				keyY = certificate.SignHash(hash.GetHash(), SignatureHashAlgorithm.MD5SHA1, true);
				exportSignature = true;
			}
		}

		public TLS_ServerKeyExchange(Certificate certificate, int namedCurve, byte[] publicKey, byte[] clientRandom, byte[] serverRandom, TlsProtocol protocol)
			: base(Handshake.ServerKeyExchange)
		{
			curve = namedCurve;
			keyP = publicKey;
			// Only RSA certificates can sign elliptic-curve parameters here.
			if (certificate.KeyAlgorithm != KeyAlgorithm.RSA)
			{
				throw new TlsException(AlertDescription.InternalError, "Unexpected algorithm.");
			}
			// The point length is written as a single byte, so 255 is the limit.
			if (publicKey.Length > 255)
			{
				throw new TlsException(AlertDescription.InternalError, "Unsupported key.");
			}
			// Example: a 65-byte point gives a keyG of 1 + 2 + 1 + 65 = 69 bytes.
			SshDataBuffer writer = new SshDataBuffer();
			writer.WriteByte(3);
			writer.WriteUInt16((ushort)namedCurve);
			writer.WriteByte((byte)publicKey.Length);
			writer.WriteBytes(publicKey);
			keyG = writer.ToArray();
			SignatureHashAlgorithm value;
			if (protocol >= TlsProtocol.TLS12)
			{
				signatureKey = KeyAlgorithm.RSA;
				signatureHash = (value = (SignatureHashAlgorithm)4);
			}
			else
			{
				value = SignatureHashAlgorithm.MD5SHA1;
			}
			using (TlsSignatureHash hash = new TlsSignatureHash(value))
			{
				HashParameters(hash, clientRandom, serverRandom);
				signature = certificate.SignHash(hash.GetHash(), value, true);
			}
		}

		public TLS_ServerKeyExchange(byte[] buffer, int offset, int length, TlsProtocol protocol, TlsCipher cipher)
			: base(Handshake.ServerKeyExchange)
		{
			// Skips the 4-byte header written by base.Write.
			int position = offset + 4;
			if (cipher.KeyExchangeAlgorithm == TlsKeyExchangeAlgorithm.ECDHE_RSA)
			{
				SshDataBuffer reader = new SshDataBuffer(buffer, offset + length);
				int paramsStart = position;
				reader.Skip(position);
				byte curveType = reader.ReadByte();
				// Only curve type 3 is accepted, which is the same value the elliptic-curve
				// constructor writes.
				if (curveType != 3)
				{
					throw new TlsException(AlertDescription.DecodeError, "Invalid ServerKeyExchange message.");
				}
				int curveId = reader.ReadUInt16();
				int pointLength = reader.ReadByte();
				byte[] point = reader.ReadBytes(pointLength);
				int paramsEnd = position = reader.Position;
				if (protocol >= TlsProtocol.TLS12)
				{
					TLS_Handshake.ReadSignatureAlgorithm(buffer, ref position, out signatureHash, out signatureKey);
				}
				// ReadSignatureAlgorithm advances position past the signature algorithm pair, so the reader has to be
				// moved to match.
				reader.Position = position;
				int signatureLength = reader.ReadUInt16();
				byte[] receivedSignature = reader.ReadBytes(signatureLength);
				curve = curveId;
				keyP = point;
				// The received parameter bytes are copied unchanged, so the signature is checked
				// over exactly what was sent.
				keyG = new byte[paramsEnd - paramsStart];
				Array.Copy(buffer, paramsStart, keyG, 0, keyG.Length);
				signature = receivedSignature;
			}
			else
			{
				// Three fields, each with a 16-bit big-endian length prefix. For example, length
				// bytes 0x01 0x00 mean 256 bytes follow. Any field that runs past the buffer ends
				// in DecodeError.
				if (offset + length >= position + 2)
				{
					int fieldLength = buffer[position] * 256 + buffer[position + 1];
					if (offset + length >= position + 2 + fieldLength)
					{
						keyP = new byte[fieldLength];
						Array.Copy(buffer, position + 2, keyP, 0, fieldLength);
						position += 2 + fieldLength;
						if (offset + length >= position + 2)
						{
							fieldLength = buffer[position] * 256 + buffer[position + 1];
							if (offset + length >= position + 2 + fieldLength)
							{
								keyG = new byte[fieldLength];
								Array.Copy(buffer, position + 2, keyG, 0, fieldLength);
								position += 2 + fieldLength;
								if (offset + length >= position + 2)
								{
									fieldLength = buffer[position] * 256 + buffer[position + 1];
									if (offset + length >= position + 2 + fieldLength)
									{
										keyY = new byte[fieldLength];
										Array.Copy(buffer, position + 2, keyY, 0, fieldLength);
										position += 2 + fieldLength;
										if (cipher.Exportable)
										{
											if (cipher.KeyExchangeAlgorithm == TlsKeyExchangeAlgorithm.RSA)
											{
												exportSignature = true;
											}
										}
										// If fewer than two bytes remain, the message has no
										// signature and parsing stops here.
										if (offset + length < position + 2)
										{
											return;
										}
										if (protocol >= TlsProtocol.TLS12)
										{
											TLS_Handshake.ReadSignatureAlgorithm(buffer, ref position, out signatureHash, out signatureKey);
										}
										if (offset + length >= position + 2)
										{
											fieldLength = buffer[position] * 256 + buffer[position + 1];
											if (offset + length >= position + 2 + fieldLength)
											{
												signature = new byte[fieldLength];
												Array.Copy(buffer, position + 2, signature, 0, fieldLength);
												position += 2 + fieldLength;
												return;
											}
										}
									}
								}
							}
						}
					}
				}
				throw new TlsException(AlertDescription.DecodeError, "Invalid ServerKeyExchange message.");
			}
		}

		public override int Length
		{
			get
			{
				int num = 4;
				if (curve.HasValue)
				{
					num += keyG.Length;
				}
				else
				{
					num += 2 + keyP.Length;
					num += 2 + keyG.Length;
					num += 2 + keyY.Length;
				}
				// Adds the 2-byte signature algorithm pair sent from TLS 1.2 on. Both values are
				// set together.
				if (signatureHash.HasValue || signatureKey.HasValue)
				{
					num += 2;
				}
				if (signature != null)
				{
					num += 2 + signature.Length;
				}
				return num;
			}
		}

		public override void Write(byte[] buffer, int offset)
		{
			base.Write(buffer, offset);
			offset += 4;
			if (curve.HasValue)
			{
				keyG.CopyTo(buffer, offset);
				offset += keyG.Length;
			}
			else
			{
				buffer[offset] = (byte)((keyP.Length >> 8) & 0xFF);
				buffer[offset + 1] = (byte)(keyP.Length & 0xFF);
				keyP.CopyTo(buffer, offset + 2);
				offset += keyP.Length + 2;
				buffer[offset] = (byte)((keyG.Length >> 8) & 0xFF);
				buffer[offset + 1] = (byte)(keyG.Length & 0xFF);
				keyG.CopyTo(buffer, offset + 2);
				offset += keyG.Length + 2;
				buffer[offset] = (byte)((keyY.Length >> 8) & 0xFF);
				buffer[offset + 1] = (byte)(keyY.Length & 0xFF);
				keyY.CopyTo(buffer, offset + 2);
				offset += keyY.Length + 2;
			}
			if (signatureHash.HasValue || signatureKey.HasValue)
			{
				TLS_Handshake.WriteSignatureAlgorithm(signatureHash.Value, signatureKey.Value, buffer, ref offset);
			}
			if (signature != null)
			{
				buffer[offset] = (byte)((signature.Length >> 8) & 0xFF);
				buffer[offset + 1] = (byte)(signature.Length & 0xFF);
				signature.CopyTo(buffer, offset + 2);
				offset += signature.Length + 2;
			}
		}

		/// <summary>
		/// The hash input is client random, then server random, then the parameters in wire form.
		/// Signing and verifying must use this same order.
		/// </summary>
		private void HashParameters(IHashTransform hash, byte[] clientRandom, byte[] serverRandom)
		{
			MemoryStream memoryStream = new MemoryStream();
			memoryStream.Write(clientRandom, 0, clientRandom.Length);
			memoryStream.Write(serverRandom, 0, serverRandom.Length);
			if (curve.HasValue)
			{
				memoryStream.Write(keyG, 0, keyG.Length);
			}
			else
			{
				memoryStream.WriteByte((byte)(keyP.Length >> 8));
				memoryStream.WriteByte((byte)(keyP.Length & 0xFF));
				memoryStream.Write(keyP, 0, keyP.Length);
				memoryStream.WriteByte((byte)(keyG.Length >> 8));
				memoryStream.WriteByte((byte)(keyG.Length & 0xFF));
				memoryStream.Write(keyG, 0, keyG.Length);
				if (keyY != null && !exportSignature)
				{
					memoryStream.WriteByte((byte)(keyY.Length >> 8));
					memoryStream.WriteByte((byte)(keyY.Length & 0xFF));
					memoryStream.Write(keyY, 0, keyY.Length);
				}
			}
			// GetBuffer may be longer than the data written, so only Length bytes are hashed.
			hash.Process(memoryStream.GetBuffer(), 0, (int)memoryStream.Length);
			memoryStream.Close();
		}

		public bool VerifySignature(Certificate certificate, byte[] clientRandom, byte[] serverRandom)
		{
			KeyAlgorithm keyAlgorithm = certificate.KeyAlgorithm;
			// The certificate's key type must match the algorithm the peer stated.
			if (signatureKey.HasValue && keyAlgorithm != signatureKey.Value)
			{
				throw new TlsException(AlertDescription.InternalError, "Unexpected algorithm.");
			}
			if (keyAlgorithm == KeyAlgorithm.RSA)
			{
				byte[] rsaSignature;
				if (signature != null)
				{
					rsaSignature = signature;
				}
				else
				{
					// Export RSA carries its signature in keyY.
					rsaSignature = keyY;
				}
				// Without a stated hash, as before TLS 1.2, MD5SHA1 is used.
				SignatureHashAlgorithm valueOrDefault = signatureHash.GetValueOrDefault(SignatureHashAlgorithm.MD5SHA1);
				using (TlsSignatureHash hash = new TlsSignatureHash(valueOrDefault))
				{
					HashParameters(hash, clientRandom, serverRandom);
					return certificate.VerifyHash(hash.GetHash(), valueOrDefault, rsaSignature);
				}
			}
			if (signature == null)
			{
				throw new TlsException(AlertDescription.DecodeError, "Invalid ServerKeyExchange message.");
			}
			byte[] dsaSignature;
			try
			{
				dsaSignature = CryptoHelper.DecodeSignature(signature, KeyAlgorithm.DSA);
			}
			catch (CryptographicException innerException)
			{
				throw new TlsException(AlertLevel.Fatal, AlertDescription.DecodeError, "Invalid ServerKeyExchange message.", innerException);
			}
			// DSA signatures are only checked with SHA-1.
			if (signatureHash.HasValue && signatureHash.Value != SignatureHashAlgorithm.SHA1)
			{
				throw new TlsException(AlertDescription.InternalError, "Unsupported algorithm.");
			}
			IHashTransform iHashTransform = new HashingAlgorithm(HashingAlgorithmId.SHA1).CreateTransform();
			HashParameters(iHashTransform, clientRandom, serverRandom);
			// A signature that does not match returns false instead of throwing.
			return certificate.VerifyHash(iHashTransform.GetHash(), SignatureHashAlgorithm.SHA1, dsaSignature);
		}

		public int GetCurve()
		{
			// Returns 0 when no curve was set.
			return curve.GetValueOrDefault();
		}

		public byte[] GetKeyP()
		{
			// Returns the curve point for elliptic-curve exchanges, otherwise P or the modulus.
			return keyP;
		}

		public DiffieHellmanParameters GetDiffieHellmanParameters()
		{
			DiffieHellmanParameters diffieHellmanParameters = new DiffieHellmanParameters();
			diffieHellmanParameters.P = keyP;
			diffieHellmanParameters.G = keyG;
			diffieHellmanParameters.Y = keyY;
			return diffieHellmanParameters;
		}

		public RSAParameters GetRsaParameters()
		{
			RSAParameters result = default(RSAParameters);
			result.Modulus = keyP;
			result.Exponent = keyG;
			RSAParameters result2 = result;
			return result2;
		}
	}
}
