/*
 * Extension methods that copy fields between the stored AssetRadarDevice and the in-memory
 * CaptureDetails, renaming where the two differ. For example, Ipv4Address maps to IpAddress,
 * ScanServer to PassiveScannerName and PacketsRetrieved to Count.
 */
using Ralvorix.PassiveScanning.Domain;
using PrineMex.Domain.Recognition;
using System;

namespace PrineMex.BL.Recognition;

public static class AssetRadarDeviceMapper
{
    /// <summary>
    /// dbTime goes only to the CaptureDetails constructor. The integer capture protocol is cast to
    /// the CaptureProtocol enum, so stored numbers must match the enum values. An integer with no
    /// matching member still casts without error.
    /// </summary>
    public static CaptureDetails MapToCaptureDetails(this AssetRadarDevice device, DateTime dbTime)
    {
        return new CaptureDetails(dbTime)
        {
            DeviceId = device.DeviceId,
            CaptureProtocol = (CaptureProtocol)device.CaptureProtocol,
            MacAddress = device.MacAddress,
            FirstSeen = device.FirstSeen,
            LastSeen = device.LastSeen,
            IpAddress = device.Ipv4Address,
            IpV6 = device.Ipv6Address,
            Manufacturer = device.Manufacturer,
            PassiveScannerName = device.ScanServer,
            Count = device.PacketsRetrieved,
            DeviceName = device.DeviceName,
            DomainName = device.DomainName,
            IpSubNet = device.IpSubnet,
            DefaultGateway = device.DefaultGateway,
            PingTtl = device.PingTtl,
            Rtt = device.Rtt,
            IsDirty = device.IsDirty,
            DetectedDuringFreshInstall = device.DetectedDuringFreshInstall
        };
    }

    /// <summary>
    /// Copies every field set in MapToCaptureDetails except FirstSeen, which keeps the new object's
    /// default value. The enum is cast back to its integer value for storage.
    /// </summary>
    public static AssetRadarDevice MapFromCaptureDetails(this CaptureDetails details)
    {
        return new AssetRadarDevice
        {
            DeviceId = details.DeviceId,
            CaptureProtocol = (int)details.CaptureProtocol,
            MacAddress = details.MacAddress,
            LastSeen = details.LastSeen,
            Ipv4Address = details.IpAddress,
            Ipv6Address = details.IpV6,
            Manufacturer = details.Manufacturer,
            ScanServer = details.PassiveScannerName,
            PacketsRetrieved = details.Count,
            DeviceName = details.DeviceName,
            DomainName = details.DomainName,
            IpSubnet = details.IpSubNet,
            DefaultGateway = details.DefaultGateway,
            PingTtl = details.PingTtl,
            Rtt = details.Rtt,
            IsDirty = details.IsDirty,
            DetectedDuringFreshInstall = details.DetectedDuringFreshInstall,
        };
    }
}
