/*
 * Contract for assets reported by agents. It parses a request stream and host address into a
 * RequestVariable, serves installer bytes and config per operating system family, and creates,
 * links, reads, updates and deletes EchoAsset records through an IDbContext supplied by the
 * caller. It also writes scan bytes to a path and saves and parses Linux or Mac scan data.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.BL.Echo.Enums;
using PrineMex.Domain.Echo;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Scanning;
using PrineMex.Utilities.BaseClasses;
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Runtime.CompilerServices;

namespace PrineMex.BL.Echo
{
    /// <summary>
    /// Marks the interface as not CLS-compliant, so other .NET languages that need CLS compliance
    /// may not be able to use every member.
    /// </summary>
    [CLSCompliant(false)]
    public interface IEchoManager
    {
        byte[] GetInstallerFile(OperatingSystemFamily operatingSystem);

        RequestVariable FillVariables(Stream inputStream, string userHostAddress);

        DalteLorConfig GetEchoConfig(Guid assetKey, OperatingSystemFamily operatingSystem);

        EchoAsset LinkDalteLorAsset(LsScanInfo echoAssetInfo, int assetId, IDbContext dbContext);

        EchoAsset CreateDalteLorAsset(EchoAsset dalteLorAsset, IDbContext dbContext);

        void UpdateDalteLorAsset(EchoAsset dalteLorAsset, IDbContext dbContext);

        EchoAsset GetDalteLorAsset(Guid echoAssetId, IDbContext dbContext);

        EchoAssetStatus GetEchoAssetStatus(Guid echoAssetId, IDbContext dbContext);

        void DeleteEchoAsset(Guid echoAssetId, IDbContext dbContext);

        string GenerateAssetUniqueForAsset(IScanningAsset scanningAsset);

        string WriteDalteLorScanToFile(string path, byte[] data, Guid assetId);

        void SaveLinuxOrMacScan(LsScanInfo scanInfo);

        /// <summary>
        /// Returns the parsed result and also hands back a ScanningAsset through the out parameter,
        /// so callers get both from one call.
        /// </summary>
        ComputerScanResult ParseLinuxOrMacScanData(LsScanInfo scanInfo, out ScanningAsset scanningAsset);
    }

}
