/*
 * Deletes and looks up the records that tie an IoMT device to a sensor. Both methods take an
 * optional caller context. The delete opens a ContextManager from the factory and that context,
 * and commits its own changes.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.IoMT;
using PrineMex.IDL.IoMT;
using System;
using System.Linq;
using IDbContext = Ralvorix.EF.Toolkit.IDbContext;
using IDbContextFactory = Ralvorix.EF.Toolkit.IDbContextFactory;

namespace PrineMex.DL.Repositories.IoMT
{
    public class IomtScannedByRepository(IDbContextFactory dbContextFactory)
        : RepositoryBase<IomtScannedBy>(dbContextFactory), IIomtScannedByRepository
    {
        public void RemoveByDeviceId(int iomtDeviceId, IDbContext context)
        {
            using var context1 = new ContextManager(DbContextFactory, context);
            // The matching rows are loaded first because RemoveRange works on entity instances.
            // With no match the range is empty and nothing is removed.
            var entries = GetDbSet(context1.Context).Where(x => x.IomtDeviceId == iomtDeviceId).ToList();
            context1.Context.Set<IomtScannedBy>().RemoveRange(entries);
            // SaveChanges runs inside the method, so the deletion is committed before it returns.
            // Any other pending changes in the same context are saved with it.
            context1.Context.SaveChanges();
        }

        /// <summary>
        /// Returns null when no row matches the device and sensor pair. If several match, the first
        /// one enumerated is returned.
        /// </summary>
        public IomtScannedBy GetByDeviceIdAndSensor(int deviceId, Guid sensorId, IDbContext context)
            => FindByAsEnumerable(x => x.IomtDeviceId == deviceId && x.SensorId == sensorId, context).FirstOrDefault();

    }
}
