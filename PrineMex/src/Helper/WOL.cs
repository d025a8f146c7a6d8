/*
 * Sends Wake-on-LAN magic packets to every known MAC address of an asset. WakeOnLan first records
 * the scan method through Syncer. It then queries the asset's MAC addresses, joined with addresses
 * and masks taken from several network tables. Each non-empty MAC is turned into six bytes and
 * wrapped in a 102-byte packet. That packet is sent over UDP to the limited broadcast address, to
 * the subnet broadcast of each listed address, and directly to each usable address. Any other
 * exception ends the run and is logged at debug level, while socket errors inside a single send
 * are swallowed.
 */
#region

using System;
using System.Data;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Ralvorix.Scanning;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain.Scanning;
using PrineMex.Logging;
using PrineMex.Syncer;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.IpAddresses;

#endregion

namespace PrineMex.Helper
{
    public static class WOL
    {
        public static void WakeOnLan(int scanAssetId, IDbConnection scanQueueSqlCon, IAssetFactory assetFactory)
        {
            var scanAsset = assetFactory.Create();
            scanAsset.ScanMethod = ScanMethod.WakeOnLAN;
            scanAsset.ScanMethodDescription = "Wake On LAN";
            Syncer.setScannedMethod(scanAssetId, scanAsset, scanQueueSqlCon);
            try
            {
                // The port is read from configuration at the first non-empty MAC and reused for
                // all later rows.
                var port = 0;
                using (var dtScanned = DB.Instance.ExecuteDataset("SELECT m.Mac, n.IPAddress, n.IPSubnet, n.MACaddress " +
                    "FROM tblAssetMacAddress m " +
                    "LEFT JOIN (" +
                        "SELECT AssetId, IPAddress, IPSubnet, MACaddress FROM tblNetwork " +
                        "UNION " +
                        "SELECT AssetId, Ipv4,Subnetmask, Mac FROM tblLinuxNetworkDetection " +
                        "UNION " +
                        "SELECT AssetId, IPAddress, Subnet, MAC FROM tblVmwareNetwork " +
                        "UNION " +
                        "SELECT AssetID, IfIPAddress, IfMask, IfMacaddress FROM tblSNMPInfo " +
                        "UNION " +
                        "SELECT AssetID, Ipv4, Ipv4Mask, Mac FROM tblMacNetwork " +
                        "UNION " +
                        "SELECT AssetID, Ipv6, Ipv6Prefix, Mac FROM tblMacNetwork " +
                        ") n " +
                    "ON n.MACaddress = m.Mac AND m.AssetID = n.AssetID " +
                    "WHERE n.AssetID = @assetid",
                    DB.Instance.NewDBParameter("@assetid", scanAsset.AssetID)))
                {
                    foreach (DataRow item in dtScanned.Rows)
                    {
                        var mac = item["mac"].ToString();
                        // Only colons are stripped here. GetMacAddress removes any other non-hex
                        // separators.
                        mac = mac.ScanUnEscape().Replace(":", string.Empty);
                        if (!string.IsNullOrEmpty(mac))
                        {
                            if (port <= 0)
                            {
                                port = TsysConfig.Config.WolPort;
                            }
                            var bytemac = GetMacAddress(mac);

                            // A null target falls back to IPAddress.Broadcast, so every MAC is
                            // always sent once to 255.255.255.255.
                            SendMagicPacket(bytemac, port, null);
                            var ips = item["IPAddress"].ToString();
                            if (!string.IsNullOrWhiteSpace(ips))
                            {
                                var addresses = ips.Split(',');
                                var subnets = item["IPSubnet"].ToString().Split(',');
                                for (int i = 0; i < addresses.Length; i++)
                                {
                                    var addr = addresses[i].Trim().Trim('[', ']').Trim();
                                    var subnet = i < subnets.Length ? subnets[i].Trim().Trim('[', ']').Trim() : "";
                                    var broadcastAddress = IpTools.GetBroadcastAddress(addr, subnet);
                                    // A null broadcast result skips only the subnet send. The
                                    // direct send below still runs.
                                    if (broadcastAddress != null)
                                    {
                                        SendMagicPacket(bytemac, port, broadcastAddress);
                                    }
                                    IPAddress ip;
                                    // Direct sends skip IPv6 link-local, multicast, site-local and
                                    // Teredo addresses, plus IPv4 addresses starting with 127.
                                    if (IPAddress.TryParse(addr, out ip) && !ip.IsIPv6LinkLocal && !ip.IsIPv6Multicast && !ip.IsIPv6SiteLocal && !ip.IsIPv6Teredo && (ip.AddressFamily != AddressFamily.InterNetwork || ip.GetAddressBytes()[0] != 127))
                                    {
                                        SendMagicPacket(bytemac, port, ip);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DBG(scanAsset, ex, "WOL error");
            }
        }

        private static void SendMagicPacket(byte[] bytemac, int port, System.Net.IPAddress ip)
        {
            // Null means the limited broadcast address.
            ip = ip ??IPAddress.Broadcast;
            IPEndPoint endpoint = new IPEndPoint(ip, port);
            Dispatch(MakeMagicPacket(bytemac), endpoint);
        }

        private static byte[] GetMacAddress(string macAddress)
        {
            const int MAC_ADDRESS_LENGTH = 12;

            byte[] bytes = new byte[6];

            // All non-hex characters are removed, so "00-1A-2B-3C-4D-5E" and "001a2b3c4d5e" give
            // the same six bytes. Any other length throws. WakeOnLan catches that, logs it and
            // skips the remaining rows.
            string hexString = Regex.Replace(macAddress, "[^0-9A-Fa-f]", string.Empty);
            
            if (hexString.Length != MAC_ADDRESS_LENGTH)
            {
                throw new ArgumentException(
                    "Mac Adress must be " +
                    MAC_ADDRESS_LENGTH.ToString() +
                    " digits of 0-9, A-F, a-f characters in length.");
            }

            for (int i = 0; i < 6; i++)
            {
                string currentByte = hexString.Substring(i * 2, 2);
                bytes[i] = Byte.Parse(currentByte, NumberStyles.HexNumber);
            }

            return bytes;
        }
        
        private static byte[] MakeMagicPacket(byte[] macAddressBytes)
        {
            // Six 0xFF bytes followed by the MAC repeated 16 times gives 6 + 16 × 6 = 102 bytes.
            byte[] packet = new byte[17 * 6];

            for (int i = 0; i < 6; i++)
            {
                packet[i] = 0xFF;
            }

            for (int i = 1; i <= 16; i++)
            {
                for (int j = 0; j < 6; j++)
                    packet[i * 6 + j] = macAddressBytes[j];
            }

            return packet;
        }

        private static void Dispatch(byte[] magicPacket, EndPoint remoteEndPoint)
        {
            // The socket's family follows the target, and broadcast is enabled only for IPv4.
            // Connect fixes the destination so that Send needs no endpoint. The packet is sent
            // twice, first with DontFragment off and then on.
            using (Socket client = new Socket(remoteEndPoint.AddressFamily, SocketType.Dgram, ProtocolType.Udp))
            {
                try
                {
                    if (remoteEndPoint.AddressFamily == AddressFamily.InterNetwork)
                    {
                        client.EnableBroadcast = true;
                    }
                    client.Connect(remoteEndPoint);
                    client.DontFragment = false;
                    client.Send(magicPacket, 0, magicPacket.Length, SocketFlags.None);

                    client.DontFragment = true;
                    client.Send(magicPacket, 0, magicPacket.Length, SocketFlags.None);
                }
                catch (SocketException)
                {
                    //ignore on error
                }
                finally
                {
                    client.Close();
                }
            }
        }
    }
}
