/*
 * Declares a client contract for scanning a vCenter server or a single ESXi host using credentials
 * and an IP address.
 */
namespace PrineMex.ISA.Vmware;

using System.Collections.Generic;
using PrineMex.Domain.vCenter;
using PrineMex.Utilities.BaseClasses;

public interface IVCenterV2Client
{
    /// <summary>
    /// When callers omit the scan server's interface list, the implementation receives null.
    /// </summary>
    VCenter ScanVCenter(string username, string password, string ipAddress, List<IPv4AndMask> ipv4AndMasksOfScanServerInterfaces = null);

    Esxi ScanEsxi(string username, string password, string ipAddress, List<IPv4AndMask> ipv4AndMasksOfScanServerInterfaces = null);
}
