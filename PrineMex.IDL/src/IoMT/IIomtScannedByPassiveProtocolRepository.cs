/*
 * Adds one query to the shared repository base: the passive-protocol scan records for a device id.
 */
using PrineMex.Domain.IoMT;
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.IoMT;

public interface IIomtScannedByPassiveProtocolRepository : IRepositoryBase<IomtScannedByPassiveProtocol>
{
    IList<IomtScannedByPassiveProtocol> GetByDeviceId(int deviceId, IDbContext context);
}
