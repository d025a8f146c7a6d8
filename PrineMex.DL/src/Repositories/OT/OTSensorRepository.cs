/*
 * Finds the sensors attached to a HubLink and passes them to the inherited RemoveAndSaveMultiple.
 * It uses the caller's context directly, not a ContextManager.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.OT;
using PrineMex.IDL.OT;
using System.Linq;

namespace PrineMex.DL.Repositories.OT
{
    public class OTSensorRepository : RepositoryBase<Sensor>, IOTSensorRepository
    {
        public OTSensorRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {

        }

        public void RemoveSensorsFromHubLink(HubLink hubLink, IDbContext context)
        {
            // A null hubLink does nothing. Otherwise all sensors matching its Id are passed on,
            // even when none match.
            if (hubLink != null)
            {
                var sensors = GetDbSet(context).Where(s => s.OTHubLinkId == hubLink.Id).ToList();

                RemoveAndSaveMultiple(sensors, context);
            }
        }
    }
}
