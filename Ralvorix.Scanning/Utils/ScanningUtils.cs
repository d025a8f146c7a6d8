using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace Ralvorix.Scanning.Utils
{
    public static class ScanningUtils
    {
        /// <summary>
        /// The first IPv4 address of a network interface that is up and not the loopback; null when
        /// there is none.
        /// </summary>
        public static string GetLocalIPv4Addres()
        {
            return NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .SelectMany(n => n.GetIPProperties().UnicastAddresses)
                .Select(a => a.Address)
                .FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork)?.ToString();
        }

        /// <summary>
        /// Reads "name: value" style command output. The index-th place (0-based, in line order)
        /// where name (ignoring case, not preceded by a letter or digit) is followed by optional
        /// blanks and the separator gives the rest of that line, trimmed; a name that already ends
        /// with the separator is taken as is. Returns "" when there is no such place.
        /// </summary>
        public static string FindValue(this IEnumerable<string> lines, string name, char separator, int index = 0)
        {
            foreach (string line in lines)
            {
                if (line == null)
                {
                    continue;
                }

                int at = 0;
                while ((at = line.IndexOf(name, at, StringComparison.OrdinalIgnoreCase)) >= 0)
                {
                    int end = at + name.Length;
                    bool boundary = at == 0 || !char.IsLetterOrDigit(line[at - 1]);
                    if (!name.EndsWith(separator.ToString()))
                    {
                        if (char.IsWhiteSpace(separator))
                        {
                            end = end < line.Length && (line[end] == ' ' || line[end] == '\t') ? end + 1 : -1;
                        }
                        else
                        {
                            while (end < line.Length && (line[end] == ' ' || line[end] == '\t'))
                            {
                                end++;
                            }

                            end = end < line.Length && line[end] == separator ? end + 1 : -1;
                        }
                    }

                    if (boundary && end >= 0 && index-- == 0)
                    {
                        return line.Substring(end).Trim();
                    }

                    at++;
                }
            }

            return "";
        }
    }
}
