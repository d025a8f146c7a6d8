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
	internal class UZO : YZO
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

		public UZO(DiffieHellmanParameters parameters)
			: base(BVO.T)
		{
			keyP = parameters.P;
			keyG = parameters.G;
			keyY = parameters.Y;
		}

		public UZO(Certificate certificate, DiffieHellmanParameters parameters, byte[] clientRandom, byte[] serverRandom, TlsProtocol protocol)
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
				using (FLO hash = new FLO(value))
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

		public UZO(Certificate certificate, RSAParameters parameters, byte[] clientRandom, byte[] serverRandom, TlsProtocol protocol)
			: base(BVO.T)
		{
			// Export RSA key exchange is refused from TLS 1.1 on.
			if (protocol >= TlsProtocol.TLS11)
			{
				throw new TlsException(AlertDescription.InternalError, "Unsupported cipher suite.");
			}
			keyP = parameters.Modulus;
			keyG = parameters.Exponent;
			using (FLO hash = new FLO(SignatureHashAlgorithm.MD5SHA1))
			{
				HashParameters(hash, clientRandom, serverRandom);
				// The signature goes into keyY, so it is sent as the third length-prefixed field.
				keyY = certificate.SignHash(hash.GetHash(), SignatureHashAlgorithm.MD5SHA1, true);
				exportSignature = true;
			}
		}

		public UZO(Certificate certificate, int namedCurve, byte[] publicKey, byte[] clientRandom, byte[] serverRandom, TlsProtocol protocol)
			: base(BVO.T)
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
			ZK writer = new ZK();
			writer.RC((byte)3);
			writer.RC((ushort)namedCurve);
			writer.RC((byte)publicKey.Length);
			writer.QC(publicKey);
			keyG = writer.Q();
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
			using (FLO hash = new FLO(value))
			{
				HashParameters(hash, clientRandom, serverRandom);
				signature = certificate.SignHash(hash.GetHash(), value, true);
			}
		}

		public UZO(byte[] buffer, int offset, int length, TlsProtocol protocol, TlsCipher cipher)
			: base(BVO.T)
		{
			// Skips the 4-byte header written by base.BC.
			int position = offset + 4;
			if (cipher.KeyExchangeAlgorithm == TlsKeyExchangeAlgorithm.ECDHE_RSA)
			{
				ZK reader = new ZK(buffer, offset + length);
				int paramsStart = position;
				reader.M(position);
				byte curveType = reader.WC();
				// Only curve type 3 is accepted, which is the same value the elliptic-curve
				// constructor writes.
				if (curveType != 3)
				{
					throw new TlsException(AlertDescription.DecodeError, "Invalid ServerKeyExchange message.");
				}
				int curveId = reader.PC();
				int pointLength = reader.WC();
				byte[] point = reader.YC(pointLength);
				int paramsEnd = position = reader.V;
				if (protocol >= TlsProtocol.TLS12)
				{
					YZO.CW(buffer, ref position, out signatureHash, out signatureKey);
				}
				// CW advances position past the signature algorithm pair, so the reader has to be
				// moved to match.
				reader.V = position;
				int signatureLength = reader.PC();
				byte[] receivedSignature = reader.YC(signatureLength);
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
											YZO.CW(buffer, ref position, out signatureHash, out signatureKey);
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

		public override void BC(byte[] buffer, int offset)
		{
			base.BC(buffer, offset);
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
				YZO.WW(signatureHash.Value, signatureKey.Value, buffer, ref offset);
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

		public bool ZW(Certificate certificate, byte[] clientRandom, byte[] serverRandom)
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
				using (FLO hash = new FLO(valueOrDefault))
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

		public int JW()
		{
			// Returns 0 when no curve was set.
			return curve.GetValueOrDefault();
		}

		public byte[] HW()
		{
			// Returns the curve point for elliptic-curve exchanges, otherwise P or the modulus.
			return keyP;
		}

		public DiffieHellmanParameters PW()
		{
			DiffieHellmanParameters diffieHellmanParameters = new DiffieHellmanParameters();
			diffieHellmanParameters.P = keyP;
			diffieHellmanParameters.G = keyG;
			diffieHellmanParameters.Y = keyY;
			return diffieHellmanParameters;
		}

		public RSAParameters IW()
		{
			RSAParameters result = default(RSAParameters);
			result.Modulus = keyP;
			result.Exponent = keyG;
			RSAParameters result2 = result;
			return result2;
		}
	}
}
