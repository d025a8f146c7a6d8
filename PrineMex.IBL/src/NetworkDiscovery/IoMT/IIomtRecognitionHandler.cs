/*
 * Recognizes a device asynchronously, upserting a catalog through the given database context and
 * returning its recognition data.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.IT.Device;
using PrineMex.Domain.Recognition;

namespace PrineMex.IBL.NetworkDiscovery.IoMT;

public interface IIomtRecognitionHandler
{
    Task<IRecognitionData> RecognizeAndUpsertCatalogAsync(Device device, IDbContext context);
}
