/*
 * Adds to the generic sensor repository a removal keyed by a whole hub link object.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.OT;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.OT;

public interface IOTSensorRepository : IRepositoryBase<Sensor>
{
	void RemoveSensorsFromHubLink(HubLink hubLink, IDbContext context);
}
