/*
 * Declares reads and updates of the cloud encryption settings over the shared repository base.
 */
using PrineMex.Domain.Lec;
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Lec;

public interface ICloudEncryptionRepository : IRepositoryBase<CloudEncryption>
{
    /// <summary>
    /// Properties are passed as string-to-object pairs so that several settings can change in one
    /// call.
    /// </summary>
    void UpdateMultipleConfigProperties(CloudEncryption cloudEncryption, Dictionary<string, object> properties, IDbContext context);

    void AddOrUpdateCurrentKeys(CloudEncryption cloudEncryption, IDbContext context);

    CloudEncryption GetCloudEncryption(IDbContext context);
}
