/*
 * Sensor repository that adds a lookup by MAC, which SaveSensor uses to match an existing row.
 */
namespace Ralvorix.OT.DL.Interfaces
{
    using Ralvorix.OT.Models;

    internal interface ISensorRepository : IOtGenericRepository<Sensor>
    {
        Sensor GetByMac(string mac, IOtDbContext context);
    }
}
