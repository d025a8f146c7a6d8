/*
 * Declares reads of Linux file scanning settings: all entries, enabled entries, or only their
 * paths.
 */
using System.Collections.Generic;
using PrineMex.Domain.Linux;
using Ralvorix.EF.Toolkit;

namespace PrineMex.IDL.Linux;

public interface ILinuxFileScanningRepository
{
    List<string> GetAllEnabledFileScanningPaths(IDbContext context);

    List<LinuxFileScanning> GetAllLinuxFileScannings(IDbContext context);

    List<LinuxFileScanning> GetEnabledLinuxFileScannings(IDbContext context);
}
