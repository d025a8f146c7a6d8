/*
 * Adds device-level removal and a lookup keyed on device id and sensor Guid to the shared
 * IomtScannedBy repository.
 */
using PrineMex.Domain.IoMT;
using System;
using Ralvorix.EF.Toolkit;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.IoMT;

public interface IIomtScannedByRepository : IRepositoryBase<IomtScannedBy>
{
    void RemoveByDeviceId(int iomtDeviceId, IDbContext context);

    IomtScannedBy GetByDeviceIdAndSensor(int deviceId, Guid sensorId, IDbContext context);
}
