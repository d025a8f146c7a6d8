/*
 * Finds one Sensor by MAC address on a borrowed or newly created context, returning null when none
 * matches.
 */
using System.Linq;
using Ralvorix.OT.DL.Interfaces;
using Ralvorix.OT.DL.Toolkit;
using Ralvorix.OT.Models;

namespace Ralvorix.OT.DL
{
    internal class SensorRepository : OtGenericRepository<Sensor>, ISensorRepository
    {
        public SensorRepository(IOtDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public Sensor GetByMac(string mac, IOtDbContext context)
        {
            using (var con = new OtContextManager(OtDbContextFactory, context))
            {
                // No Include is applied, so Sensor.Assets is not loaded by this query.
                return GetDbSet(con.Context).FirstOrDefault(x => x.Mac == mac);
            }
        }
    }
}
