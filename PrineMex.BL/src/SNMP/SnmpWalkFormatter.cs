/*
 * Turns a single SNMP value into a readable label that names its kind, for displaying walk output.
 * Type checks run in order from specific to general, and the runtime type name plus ToString serve
 * as the final fallback.
 */
using System;
using System.Linq;
using System.Text;
using SnmpSharpNet;

namespace PrineMex.BL.SNMP;

public static class SnmpWalkFormatter
{
    public static string FormatSnmpValue(AsnType? value)
    {
        if (value == null)
            return "(null)";
        if (value is NoSuchObject)
            return "(NoSuchObject)";
        if (value is NoSuchInstance)
            return "(NoSuchInstance)";

        // Checked before OctetString so that IP addresses print in address form rather than as
        // bytes.
        if (value is IpAddress ip)
            return $"IP: {ip}";

        if (value is OctetString octet)
        {
            var bytes = octet.ToArray();
            if (bytes == null || bytes.Length == 0)
                return "(Empty String)";

            // Attempt UTF-8 first
            if (bytes.All(b => b >= 32 && b < 127)) // printable ASCII
            {
                string utf8 = Encoding.UTF8.GetString(bytes).TrimEnd('\0');
                return $"String: \"{utf8}\"";
            }

            // Fallback to Hex
            return $"Hex: {BitConverter.ToString(bytes).Replace('-', ' ')}";
        }

        if (value is Integer32 i32)
            return $"Int32: {i32}";

        if (value is Counter32 c32)
            return $"Counter32: {c32}";

        if (value is Counter64 c64)
            return $"Counter64: {c64}";

        if (value is Gauge32 gauge)
            return $"Gauge32: {gauge}";

        if (value is TimeTicks timeTicks)
        {
            // For 90,061,250 ms the breakdown is 1 whole day, then 01:01:01, with .25 as
            // hundredths taken from the 250 remaining milliseconds.
            var ts = TimeSpan.FromMilliseconds(timeTicks.Milliseconds);
            return $"Uptime: {timeTicks.Milliseconds / 10} ms ({(int)ts.TotalDays}d {ts.Hours:00}:{ts.Minutes:00}:{ts.Seconds:00}.{ts.Milliseconds / 10 % 100:00}";
        }

        if (value is Oid oid)
            return $"OID: {oid}";

        // Any type not matched above prints its runtime type name and its ToString.
        return $"{value.GetType().Name}: {value}";
    }
}
