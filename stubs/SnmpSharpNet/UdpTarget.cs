// Stand-in for the SnmpSharpNet library, which NuGet does not serve: the UDP transport (request,
// wait with timeout, resend) for SNMPv1/v2c community messages (RFC 1157, RFC 3416) and SNMPv3
// USM messages including engine discovery (RFC 3414 section 4), and the SimpleSnmp helper.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace SnmpSharpNet
{
    public class UdpTarget : IDisposable
    {
        private static readonly Oid NotInTimeWindows = new Oid("1.3.6.1.6.3.15.1.1.2.0");
        private readonly IPEndPoint _peer;
        private readonly int _retry;
        private readonly Socket _socket;

        /// <param name="timeout">milliseconds to wait for each attempt</param>
        /// <param name="retry">how often a request is sent again when no reply came</param>
        public UdpTarget(IPAddress peer, int port, int timeout, int retry)
        {
            _peer = new IPEndPoint(peer, port);
            Timeout = timeout;
            _retry = retry;
            _socket = new Socket(peer.AddressFamily, SocketType.Dgram, ProtocolType.Udp);
            _socket.Connect(_peer);
        }

        public int Timeout { get; set; }

        /// <summary>
        /// Learns the agent's engine id, boots and time into the parameters. With authentication it
        /// also checks user and secret by an authenticated probe, which brings the exact engine time.
        /// </summary>
        public bool Discovery(SecureAgentParameters param)
        {
            try
            {
                var probe = new Pdu(PduType.Get);
                SnmpV3Packet reply = ExchangeV3(probe, param, true, false, false, Array.Empty<byte>());
                if (reply.Pdu.Type != PduType.Report || reply.EngineId.Length == 0)
                {
                    return false;
                }
                param.UpdateEngine(reply.EngineId, reply.EngineBoots, reply.EngineTime);
                if (param.Authentication == AuthenticationDigests.None)
                {
                    return true;
                }
                reply = ExchangeV3(probe, param, false, true, false, Array.Empty<byte>());
                if (reply.Authenticated)
                {
                    param.UpdateEngine(reply.EngineId, reply.EngineBoots, reply.EngineTime);
                }
                return reply.Pdu.Type == PduType.Response || reply.Authenticated && reply.Pdu.VbList.ContainsOid(NotInTimeWindows);
            }
            catch (Exception ex) when (ex is SnmpException or SocketException)
            {
                return false;
            }
        }

        /// <summary>Sends the PDU as an SNMPv3 request with the parameters' security level and returns the reply.</summary>
        public SnmpV3Packet Request(Pdu pdu, SecureAgentParameters param)
        {
            if (param.EngineId.Length == 0)
            {
                throw new SnmpException("The agent's SNMPv3 engine is not discovered.");
            }
            SnmpV3Packet reply = ExchangeV3(pdu, param, false, param.Authentication != AuthenticationDigests.None,
                param.Privacy != PrivacyProtocols.None, param.ContextName.ToArray());
            if (reply.Authenticated)
            {
                param.UpdateEngine(reply.EngineId, reply.EngineBoots, reply.EngineTime);
            }
            return reply;
        }

        /// <summary>Sends the PDU in an SNMPv1/v2c community message and returns the reply PDU.</summary>
        internal Pdu Request(Pdu pdu, SnmpVersion version, string community)
        {
            int requestId = pdu.RequestId != 0 ? pdu.RequestId : NewId();
            byte[] message = Ber.Tlv(0x30, Ber.Int((int)version), Ber.Octets(Encoding.UTF8.GetBytes(community)), pdu.Encode(requestId));
            return Exchange(message, (b, n) =>
            {
                int pos = 0;
                var outer = Ber.Next(b, ref pos, n, 0x30);
                int p = outer.Start, end = outer.Start + outer.Length;
                Ber.ReadInt(b, ref p, end);
                Ber.ReadOctets(b, ref p, end);
                Pdu reply = Pdu.Decode(b, ref p, end);
                return reply.RequestId == requestId ? reply : null;
            });
        }

        private SnmpV3Packet ExchangeV3(Pdu pdu, SecureAgentParameters param, bool probe, bool auth, bool priv, byte[] context)
        {
            int messageId = NewId();
            int requestId = pdu.RequestId != 0 ? pdu.RequestId : NewId();
            byte[] message = SnmpV3Packet.Encode(pdu, requestId, messageId, param, probe, auth, priv, context);
            return Exchange(message, (b, n) => SnmpV3Packet.Decode(b, n, param, messageId));
        }

        /// <summary>Sends and waits up to Timeout for a reply that accept takes (non-null); resends up to the retry count.</summary>
        private T Exchange<T>(byte[] message, Func<byte[], int, T> accept) where T : class
        {
            byte[] buffer = new byte[65536];
            for (int attempt = 0; attempt <= _retry; attempt++)
            {
                _socket.Send(message);
                DateTime deadline = DateTime.UtcNow.AddMilliseconds(Timeout);
                while (true)
                {
                    long left = (long)(deadline - DateTime.UtcNow).TotalMilliseconds;
                    if (left <= 0 || !_socket.Poll(TimeSpan.FromMilliseconds(left), SelectMode.SelectRead))
                    {
                        break;
                    }
                    int received;
                    try
                    {
                        received = _socket.Receive(buffer);
                    }
                    catch (SocketException)
                    {
                        // ICMP port unreachable and the like: count as no reply to this attempt.
                        break;
                    }
                    T reply = accept(buffer, received);
                    if (reply != null)
                    {
                        return reply;
                    }
                }
            }
            throw new SnmpException($"No SNMP reply from {_peer} after {_retry + 1} attempt(s) of {Timeout} ms.");
        }

        private static int NewId() => Random.Shared.Next(1, int.MaxValue);

        public void Dispose() => _socket.Dispose();
    }

    /// <summary>SNMPv1/v2c requests to one agent with one community; failures give null.</summary>
    public class SimpleSnmp
    {
        private const int Retries = 1;
        private const int BulkRepetitions = 50;
        private readonly IPAddress _peer;
        private readonly int _port;
        private readonly string _community;

        public SimpleSnmp(string peerName, int peerPort, string community)
        {
            _port = peerPort;
            _community = community;
            if (!IPAddress.TryParse(peerName, out _peer))
            {
                try
                {
                    _peer = Dns.GetHostAddresses(peerName).FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork);
                }
                catch (SocketException)
                {
                    _peer = null;
                }
            }
        }

        /// <summary>Milliseconds to wait for each attempt.</summary>
        public int Timeout { get; set; } = 2000;

        /// <summary>True when the agent's address resolved and a community is given.</summary>
        public bool Valid => _peer != null && !string.IsNullOrEmpty(_community);

        /// <summary>Sends the PDU as it is typed (Get, GetNext, GetBulk); null on timeout, a malformed reply or an error status.</summary>
        public Dictionary<Oid, AsnType> Get(SnmpVersion version, Pdu pdu)
        {
            if (!Valid || version == SnmpVersion.Ver3)
            {
                return null;
            }
            try
            {
                using var target = new UdpTarget(_peer, _port, Timeout, Retries);
                Pdu reply = target.Request(pdu, version, _community);
                if (reply.ErrorStatus != SnmpConstants.ErrNoError)
                {
                    return null;
                }
                var result = new Dictionary<Oid, AsnType>();
                foreach (Vb vb in reply.VbList)
                {
                    result.TryAdd(vb.Oid, vb.Value);
                }
                return result;
            }
            catch (Exception ex) when (ex is SnmpException or SocketException)
            {
                return null;
            }
        }

        /// <summary>One SNMPv2c GetBulk over the OIDs; null for SNMPv1, which has no GetBulk.</summary>
        public Dictionary<Oid, AsnType> GetBulk(string[] oids, SnmpVersion version)
        {
            if (version != SnmpVersion.Ver2)
            {
                return null;
            }
            var pdu = new Pdu(PduType.GetBulk) { NonRepeaters = 0, MaxRepetitions = BulkRepetitions };
            foreach (string oid in oids)
            {
                pdu.VbList.Add(oid);
            }
            return Get(version, pdu);
        }
    }
}
