/*
 * Declares IomtDevice lookups by a unique device string, by IP address, or by asset id, over the
 * shared repository base.
 */
using PrineMex.Domain.IoMT;
using Ralvorix.EF.Toolkit;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.IoMT;

public interface IIomtDeviceRepository : IRepositoryBase<IomtDevice>
{
    IomtDevice GetByDeviceUnique(string deviceUnique, IDbContext context);

    IomtDevice GetByIpAddress(string ipAddress, IDbContext context);

    IomtDevice GetByAssetId(int assetId, IDbContext context);
}
