/*
 * Adds reading and removing every IomtDeviceExtendedInformation row for a device id to the shared
 * repository base.
 */
using PrineMex.Domain.IoMT;
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.IoMT;

public interface IIomtDeviceExtendedInfoRepository : IRepositoryBase<IomtDeviceExtendedInformation>
{
    IList<IomtDeviceExtendedInformation> GetByDeviceId(int deviceId, IDbContext context);

    void RemoveByDeviceId(int deviceId, IDbContext context);
}
