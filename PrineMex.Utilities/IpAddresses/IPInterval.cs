using System.Collections;
using System.Net;
using System.Net.Sockets;

namespace PrineMex.Utilities.IpAddresses
{
    /// <summary>
    /// An inclusive range of IPv4 addresses; enumerating it yields every address in it as text.
    /// </summary>
    public class IPInterval : IEnumerable<string>
    {
        private readonly uint _start;
        private readonly uint _end;

        public IPInterval(uint start, uint end)
        {
            _start = Math.Min(start, end);
            _end = Math.Max(start, end);
        }

        /// <summary>
        /// Throws FormatException when either end is no IPv4 address.
        /// </summary>
        public IPInterval(string start, string end) : this(ToNumber(start), ToNumber(end))
        {
        }

        /// <summary>
        /// Reads "a.b.c.d", "a.b.c.d-e.f.g.h", "a.b.c.d/nn" or a pattern with '*' octets such as
        /// "192.168.1.*"; null for anything else.
        /// </summary>
        public static IPInterval Parse(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return null;
            value = value.Trim();

            try
            {
                var dash = value.IndexOf('-');
                if (dash > 0)
                    return new IPInterval(value.Substring(0, dash).Trim(), value.Substring(dash + 1).Trim());

                var slash = value.IndexOf('/');
                if (slash > 0)
                {
                    var prefix = int.Parse(value.Substring(slash + 1).Trim());
                    if (prefix < 0 || prefix > 32)
                        return null;
                    var mask = prefix == 0 ? 0u : uint.MaxValue << (32 - prefix);
                    var network = ToNumber(value.Substring(0, slash).Trim()) & mask;
                    return new IPInterval(network, network | ~mask);
                }

                if (value.Contains('*'))
                    return new IPInterval(value.Replace("*", "0"), value.Replace("*", "255"));

                var single = ToNumber(value);
                return new IPInterval(single, single);
            }
            catch (FormatException)
            {
                return null;
            }
        }

        public bool In(uint ip)
        {
            return ip >= _start && ip <= _end;
        }

        public bool In(IPAddress address)
        {
            return address != null && address.AddressFamily == AddressFamily.InterNetwork && In(address.IPAddressToNumber());
        }

        public bool In(string address)
        {
            return In(address.ToIpAddress());
        }

        public IEnumerator<string> GetEnumerator()
        {
            for (var ip = (ulong)_start; ip <= _end; ip++)
                yield return ToText((uint)ip);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public override string ToString()
        {
            return _start == _end ? ToText(_start) : ToText(_start) + " - " + ToText(_end);
        }

        private static uint ToNumber(string value)
        {
            var address = value.ToIpAddress();
            if (address == null || address.AddressFamily != AddressFamily.InterNetwork)
                throw new FormatException("Not an IPv4 address: " + value);
            return address.IPAddressToNumber();
        }

        private static string ToText(uint ip)
        {
            return new IPAddress(new[] { (byte)(ip >> 24), (byte)(ip >> 16), (byte)(ip >> 8), (byte)ip }).ToString();
        }
    }
}
