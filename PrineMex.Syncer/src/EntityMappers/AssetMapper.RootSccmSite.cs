/*
 * Converts a dynamically typed SCCM site record into an SccmSite message for syncing. Each field
 * is copied only when the record has it, and composite keys are then built from the copied ids
 * with the install key.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;
using System;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        #region Root entity
        /// <summary>
        /// Access dynamic to get root SCCM Site entity for processing
        /// </summary>
        private static SccmSite DynamicToRootSccmSite(dynamic entity, string installKey)
        {
            // A field missing from the record leaves its property null rather than holding an
            // empty wrapper. The build number is read through GetDefaultProperty into an Int64
            // wrapper, while the other fields are read as strings.
            var newEntity = new SccmSite
            {
                SccmSiteId = TypesMapper.CheckFieldExists(entity, "sccmSiteId")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.sccmSiteId, "sccmSiteId") }
                    : null,
                SccmServerId = TypesMapper.CheckFieldExists(entity, "sccmServerId")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.sccmServerId, "sccmServerId") }
                    : null,
                Code = TypesMapper.CheckFieldExists(entity, "code")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.code, "code") }
                    : null,
                Name = TypesMapper.CheckFieldExists(entity, "name")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.name, "name") }
                    : null,
                Version = TypesMapper.CheckFieldExists(entity, "version")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.version, "version") }
                    : null,
                BuildNumber = TypesMapper.CheckFieldExists(entity, "buildNumber")
                    ? new NullableInt64 { Data = TypesMapper.GetDefaultProperty(entity.buildNumber, "buildNumber") }
                    : null,
                Status = TypesMapper.CheckFieldExists(entity, "status")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.status, "status") }
                    : null,
            };

            // The site key is always built, so sccmSiteId must be present. If it is absent,
            // SccmSiteId is null and reading its Data throws. The key combines the id with the
            // "SccmSite" type name and the install key.
            newEntity.SccmSiteKey = new NullableString
            {
                Data = KeyMapper.BuildKey(
                    newEntity.SccmSiteId.Data,
                    "SccmSite",
                    installKey)
            };

            // The server key is derived only when a server id field was present; otherwise
            // SccmServerKey is left unset.
            if (newEntity.SccmServerId != null)
            {
                newEntity.SccmServerKey = new NullableString
                {
                    Data = KeyMapper.BuildKey(
                            newEntity.SccmServerId.Data,
                            "SccmServer",
                            installKey)
                };
            }
            return newEntity;
        }
        #endregion
    }
}
