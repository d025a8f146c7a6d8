/*
 * Stores and retrieves the cloud encryption record through the repository base. One method passes
 * a map of property values to the multi-property update, another adds or updates the whole entity
 * and saves it, and the getter returns the first record or null.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Lec;
using PrineMex.IDL.Lec;
using System.Collections.Generic;

namespace PrineMex.DL.Repositories.Lec
{
    public class CloudEncryptionRepository : RepositoryBase<CloudEncryption>, ICloudEncryptionRepository
    {
        public CloudEncryptionRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public void UpdateMultipleConfigProperties(CloudEncryption cloudEncryption, Dictionary<string, object> properties, IDbContext context)
        {
            UpdateMultipleProperties(cloudEncryption, properties, context);
        }

        public void AddOrUpdateCurrentKeys(CloudEncryption cloudEncryption, IDbContext context)
        {
            AddOrUpdateAndSave(cloudEncryption, context);
        }

        public CloudEncryption? GetCloudEncryption(IDbContext context)
        {
            return FirstOrDefault(context);
        }
    }
}
