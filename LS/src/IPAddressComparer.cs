/*
 * Sorts values as IP addresses by comparing their address bytes in order when both parse, and
 * otherwise by culture-sensitive string comparison, with null treated as an empty string.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;

internal class IPAddressComparer : IComparer<object> {
    private IPAddress ipx;
    private IPAddress ipy;

    public int Compare(object x, object y) {
        if (x == null) {
            x = "";
        }
        if (y == null) {
            y = "";
        }
        if (IPAddress.TryParse(x.ToString(), out ipx) && IPAddress.TryParse(y.ToString(), out ipy)) {
            byte[] xBytes = ipx.GetAddressBytes();
            byte[] yBytes = ipy.GetAddressBytes();
            return xBytes.Zip(yBytes, (a, b) => a.CompareTo(b)).FirstOrDefault(c => c != 0);
        }
        return string.Compare(x.ToString(), y.ToString());
    }
}
