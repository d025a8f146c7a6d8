// Stand-in for the SnmpSharpNet library, which NuGet does not serve: SNMPv3 messages (RFC 3412)
// with the User-based Security Model (RFC 3414: key localisation, HMAC-MD5-96/HMAC-SHA-96, DES-CBC;
// RFC 3826: AES-CFB-128).
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;

namespace SnmpSharpNet
{
    /// <summary>What a USM request needs: the agent's engine, the user, its secrets and the context.</summary>
    public class SecureAgentParameters
    {
        // A re-sync is asked for well before the local estimate could drift out of the 150 s window of RFC 3414 2.2.3.
        private static readonly TimeSpan SyncLifetime = TimeSpan.FromSeconds(1500);
        private DateTime _syncedUtc;
        private string _keyInputs;
        private byte[] _authKey;
        private byte[] _privKey;

        public OctetString EngineId { get; } = new OctetString();

        public Integer32 EngineBoots { get; } = new Integer32();

        public Integer32 EngineTime { get; } = new Integer32();

        public OctetString SecurityName { get; } = new OctetString();

        public AuthenticationDigests Authentication { get; set; }

        public OctetString AuthenticationSecret { get; } = new OctetString();

        public PrivacyProtocols Privacy { get; set; }

        public OctetString PrivacySecret { get; } = new OctetString();

        public OctetString ContextName { get; } = new OctetString();

        /// <summary>True while the agent's engine is known and its boots/time were taken recently.</summary>
        public bool ValidateEngineTime() => EngineId.Length > 0 && _syncedUtc != default && DateTime.UtcNow - _syncedUtc < SyncLifetime;

        /// <summary>Localises the authentication and privacy keys for the discovered engine now.</summary>
        public void BuildCachedSecurityKeys()
        {
            _keyInputs = null;
            Keys();
        }

        /// <summary>The agent's engine time as it should be now (RFC 3414 2.3).</summary>
        internal int CurrentEngineTime => EngineTime.Value + (_syncedUtc == default ? 0 : (int)(DateTime.UtcNow - _syncedUtc).TotalSeconds);

        internal void UpdateEngine(byte[] engineId, int boots, int time)
        {
            EngineId.Set(engineId);
            EngineBoots.Value = boots;
            EngineTime.Value = time;
            _syncedUtc = DateTime.UtcNow;
        }

        /// <summary>Localised keys, rebuilt when the secrets, protocols or engine changed since the last build.</summary>
        internal (byte[] Auth, byte[] Priv) Keys()
        {
            string inputs = string.Join("|", Authentication, Privacy, Convert.ToHexString(AuthenticationSecret.ToArray()),
                Convert.ToHexString(PrivacySecret.ToArray()), Convert.ToHexString(EngineId.ToArray()));
            if (inputs != _keyInputs)
            {
                byte[] engine = EngineId.ToArray();
                _authKey = Authentication == AuthenticationDigests.None ? null : Usm.LocalizedKey(Authentication, AuthenticationSecret.ToArray(), engine);
                _privKey = Privacy == PrivacyProtocols.None ? null : Usm.PrivacyKey(Authentication, Privacy, PrivacySecret.ToArray(), engine);
                _keyInputs = inputs;
            }
            return (_authKey, _privKey);
        }
    }

    /// <summary>A decoded SNMPv3 reply.</summary>
    public class SnmpV3Packet
    {
        private static readonly byte[] Empty = Array.Empty<byte>();

        internal SnmpV3Packet(Pdu pdu)
        {
            Pdu = pdu;
        }

        public Pdu Pdu { get; }

        internal bool Authenticated { get; private set; }

        internal byte[] EngineId { get; private set; }

        internal int EngineBoots { get; private set; }

        internal int EngineTime { get; private set; }

        /// <summary>
        /// Builds a message. A probe (engine discovery, RFC 3414 4) carries no engine or user;
        /// otherwise they come from the parameters.
        /// </summary>
        internal static byte[] Encode(Pdu pdu, int requestId, int messageId, SecureAgentParameters p, bool probe, bool auth, bool priv, byte[] context)
        {
            byte[] engineId = probe ? Empty : p.EngineId.ToArray();
            int boots = probe ? 0 : p.EngineBoots.Value;
            int time = probe ? 0 : p.CurrentEngineTime;
            byte[] user = probe ? Empty : p.SecurityName.ToArray();
            if (priv && !auth)
            {
                throw new SnmpException("SNMPv3 privacy needs authentication.");
            }
            var (authKey, privKey) = auth ? p.Keys() : (null, null);

            byte[] msgData = Ber.Tlv(0x30, Ber.Octets(engineId), Ber.Octets(context), pdu.Encode(requestId));
            byte[] privParams = Empty;
            if (priv)
            {
                msgData = Ber.Octets(Usm.Encrypt(p.Privacy, privKey, boots, time, msgData, out privParams));
            }
            byte[] usmHead = Ber.Octets(engineId).Concat(Ber.Int(boots)).Concat(Ber.Int(time)).Concat(Ber.Octets(user)).ToArray();
            byte[] authTlv = Ber.Octets(auth ? new byte[12] : Empty);
            byte[] usmSeq = Ber.Tlv(0x30, usmHead, authTlv, Ber.Octets(privParams));
            byte[] usmOctets = Ber.Octets(usmSeq);
            byte[] version = Ber.Int(3);
            byte flags = (byte)(0x04 | (auth ? 0x01 : 0) | (priv ? 0x02 : 0));
            byte[] global = Ber.Tlv(0x30, Ber.Int(messageId), Ber.Int(65507), Ber.Octets(new[] { flags }), Ber.Int(3));
            byte[] msg = Ber.Tlv(0x30, version, global, usmOctets, msgData);
            if (auth)
            {
                // RFC 3414 6.3.1 / 7.3.1: the MAC over the message with zeroed authParams goes into authParams.
                int offset = msg.Length - (version.Length + global.Length + usmOctets.Length + msgData.Length)
                             + version.Length + global.Length + (usmOctets.Length - usmSeq.Length)
                             + (usmSeq.Length - (usmHead.Length + authTlv.Length + privParams.Length + 2))
                             + usmHead.Length + 2;
                Array.Copy(Usm.Mac(p.Authentication, authKey, msg), 0, msg, offset, 12);
            }
            return msg;
        }

        /// <summary>Decodes a reply; null when it answers another message id. Checks its MAC and decrypts it.</summary>
        internal static SnmpV3Packet Decode(byte[] b, int length, SecureAgentParameters p, int messageId)
        {
            int pos = 0;
            var outer = Ber.Next(b, ref pos, length, 0x30);
            int m = outer.Start, end = outer.Start + outer.Length;
            if (Ber.ReadInt(b, ref m, end) != 3)
            {
                throw new SnmpException("The reply is no SNMPv3 message.");
            }
            var global = Ber.Next(b, ref m, end, 0x30);
            int g = global.Start, gEnd = global.Start + global.Length;
            if (Ber.ReadInt(b, ref g, gEnd) != messageId)
            {
                return null;
            }
            Ber.ReadInt(b, ref g, gEnd);
            byte[] flags = Ber.ReadOctets(b, ref g, gEnd);
            bool auth = flags.Length > 0 && (flags[0] & 0x01) != 0;
            bool priv = flags.Length > 0 && (flags[0] & 0x02) != 0;

            var usmOctets = Ber.Next(b, ref m, end, 0x04);
            int u = usmOctets.Start;
            var usm = Ber.Next(b, ref u, usmOctets.Start + usmOctets.Length, 0x30);
            int s = usm.Start, sEnd = usm.Start + usm.Length;
            byte[] engineId = Ber.ReadOctets(b, ref s, sEnd);
            int boots = Ber.ReadInt(b, ref s, sEnd);
            int time = Ber.ReadInt(b, ref s, sEnd);
            Ber.ReadOctets(b, ref s, sEnd);
            var authParams = Ber.Next(b, ref s, sEnd, 0x04);
            byte[] privParams = Ber.ReadOctets(b, ref s, sEnd);

            if (auth)
            {
                if (p.Authentication == AuthenticationDigests.None || authParams.Length != 12)
                {
                    throw new SnmpException("The reply is authenticated in a way this request did not ask for.");
                }
                byte[] copy = b.AsSpan(0, length).ToArray();
                Array.Clear(copy, authParams.Start, 12);
                if (!CryptographicOperations.FixedTimeEquals(Usm.Mac(p.Authentication, p.Keys().Auth, copy), b.AsSpan(authParams.Start, 12)))
                {
                    throw new SnmpException("The reply failed authentication (wrong authentication secret or digest).");
                }
            }

            byte[] scoped = b;
            int c = m, cEnd = end;
            if (priv)
            {
                if (!auth || p.Privacy == PrivacyProtocols.None)
                {
                    throw new SnmpException("The reply is encrypted in a way this request did not ask for.");
                }
                scoped = Usm.Decrypt(p.Privacy, p.Keys().Priv, boots, time, privParams, Ber.ReadOctets(b, ref m, end));
                c = 0;
                cEnd = scoped.Length;
            }
            var scopedPdu = Ber.Next(scoped, ref c, cEnd, 0x30);
            c = scopedPdu.Start;
            cEnd = scopedPdu.Start + scopedPdu.Length;
            Ber.ReadOctets(scoped, ref c, cEnd);
            Ber.ReadOctets(scoped, ref c, cEnd);
            return new SnmpV3Packet(Pdu.Decode(scoped, ref c, cEnd))
            {
                Authenticated = auth,
                EngineId = engineId,
                EngineBoots = boots,
                EngineTime = time
            };
        }
    }

    /// <summary>USM key derivation, message authentication and privacy.</summary>
    internal static class Usm
    {
        private static long _salt = Random.Shared.NextInt64();

        private static byte[] Hash(AuthenticationDigests digest, byte[] data) => digest switch
        {
            AuthenticationDigests.MD5 => MD5.HashData(data),
            AuthenticationDigests.SHA1 => SHA1.HashData(data),
            _ => throw new SnmpException($"Unsupported authentication digest {digest}.")
        };

        /// <summary>RFC 3414 A.2: password to key (1 MiB of the repeated password hashed), then localised to the engine.</summary>
        internal static byte[] LocalizedKey(AuthenticationDigests digest, byte[] password, byte[] engineId)
        {
            if (password.Length == 0)
            {
                throw new SnmpException("An SNMPv3 secret is empty.");
            }
            byte[] stream = new byte[1048576];
            for (int i = 0; i < stream.Length; i++)
            {
                stream[i] = password[i % password.Length];
            }
            byte[] ku = Hash(digest, stream);
            return Hash(digest, ku.Concat(engineId).Concat(ku).ToArray());
        }

        internal static byte[] PrivacyKey(AuthenticationDigests digest, PrivacyProtocols privacy, byte[] password, byte[] engineId)
        {
            int needed = privacy switch
            {
                PrivacyProtocols.DES => 16,
                PrivacyProtocols.AES128 => 16,
                PrivacyProtocols.AES192 or PrivacyProtocols.AES192_CFB => 24,
                PrivacyProtocols.AES256 or PrivacyProtocols.AES256_CFB => 32,
                _ => throw new SnmpException($"Unsupported privacy protocol {privacy}.")
            };
            byte[] key = LocalizedKey(digest, password, engineId);
            byte[] chunk = key;
            while (key.Length < needed)
            {
                // Blumenthal: append the hash of the key so far; Reeder: append the key localised from the last piece as password.
                chunk = privacy is PrivacyProtocols.AES192_CFB or PrivacyProtocols.AES256_CFB ? LocalizedKey(digest, chunk, engineId) : Hash(digest, key);
                key = key.Concat(chunk).ToArray();
            }
            return key.Take(needed).ToArray();
        }

        /// <summary>HMAC-MD5-96 / HMAC-SHA-96: the first 12 bytes of the HMAC.</summary>
        internal static byte[] Mac(AuthenticationDigests digest, byte[] key, byte[] message)
        {
            byte[] mac = digest == AuthenticationDigests.MD5 ? HMACMD5.HashData(key, message) : HMACSHA1.HashData(key, message);
            return mac.Take(12).ToArray();
        }

        internal static byte[] Encrypt(PrivacyProtocols privacy, byte[] key, int boots, int time, byte[] plain, out byte[] privParams)
        {
            long salt = Interlocked.Increment(ref _salt);
            if (privacy == PrivacyProtocols.DES)
            {
                // RFC 3414 8.1.1.1: salt = engineBoots || local counter; IV = pre-IV XOR salt.
                privParams = BigEndian(boots).Concat(BigEndian((int)salt)).ToArray();
                using var des = DES.Create();
                des.Key = key.Take(8).ToArray();
                byte[] padded = new byte[(plain.Length + 7) / 8 * 8];
                plain.CopyTo(padded, 0);
                return des.EncryptCbc(padded, DesIv(key, privParams), PaddingMode.None);
            }
            privParams = BigEndian(salt);
            return AesCfb(key, AesIv(boots, time, privParams), plain, true);
        }

        internal static byte[] Decrypt(PrivacyProtocols privacy, byte[] key, int boots, int time, byte[] privParams, byte[] cipher)
        {
            if (privParams.Length != 8)
            {
                throw new SnmpException("The reply carries no valid privacy parameters.");
            }
            if (privacy == PrivacyProtocols.DES)
            {
                if (cipher.Length % 8 != 0)
                {
                    throw new SnmpException("The encrypted reply is no whole number of DES blocks.");
                }
                using var des = DES.Create();
                des.Key = key.Take(8).ToArray();
                return des.DecryptCbc(cipher, DesIv(key, privParams), PaddingMode.None);
            }
            return AesCfb(key, AesIv(boots, time, privParams), cipher, false);
        }

        private static byte[] DesIv(byte[] key, byte[] salt) => key.Skip(8).Take(8).Zip(salt, (a, b) => (byte)(a ^ b)).ToArray();

        /// <summary>RFC 3826 3.1.2.1: IV = engineBoots || engineTime || salt.</summary>
        private static byte[] AesIv(int boots, int time, byte[] salt) => BigEndian(boots).Concat(BigEndian(time)).Concat(salt).ToArray();

        /// <summary>AES-CFB-128 without padding: the data is run as whole blocks and cut back to its length.</summary>
        private static byte[] AesCfb(byte[] key, byte[] iv, byte[] data, bool encrypt)
        {
            using var aes = Aes.Create();
            aes.Key = key;
            byte[] padded = new byte[(data.Length + 15) / 16 * 16];
            data.CopyTo(padded, 0);
            byte[] result = encrypt ? aes.EncryptCfb(padded, iv, PaddingMode.None, 128) : aes.DecryptCfb(padded, iv, PaddingMode.None, 128);
            return result.Take(data.Length).ToArray();
        }

        private static byte[] BigEndian(int v) => BitConverter.GetBytes(v).Reverse().ToArray();

        private static byte[] BigEndian(long v) => BitConverter.GetBytes(v).Reverse().ToArray();
    }
}
