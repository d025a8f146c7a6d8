/*
 * Builds a CitrixPhysicalBlockDevice from a dynamic entity, copying five optional fields into
 * nullable wrapper messages.
 */
#pragma warning disable IDE0060
#pragma warning disable IDE0051

using Google.Protobuf;
using Ralvorix.Asset.GRPC;
using Ralvorix.Model.Asset;
using Ralvorix.Model.AssetCommon;
using Ralvorix.Model.User;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        #region Private Methods

        private static CitrixPhysicalBlockDevice DynamicToCitrixPhysicalBlockDevice(dynamic entity)
        {
            var dtCitrix = new CitrixPhysicalBlockDevice();
            // Each field is probed by name first: an absent key leaves the property null, while a
            // present key always yields a wrapper, so callers can tell missing from present.
            // currentlyAttached alone is read through GetDefaultProperty rather than the string
            // getter.
            dtCitrix.CurrentlyAttached = TypesMapper.CheckFieldExists(entity, "currentlyAttached") ? new NullableBool { Data = TypesMapper.GetDefaultProperty(entity.currentlyAttached, "currentlyAttached") } : null;
            dtCitrix.Location = TypesMapper.CheckFieldExists(entity, "location") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.location, "location") } : null;
            dtCitrix.UserName = TypesMapper.CheckFieldExists(entity, "userName") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.userName, "userName") } : null;
            dtCitrix.Type = TypesMapper.CheckFieldExists(entity, "type") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.type, "type") } : null;
            dtCitrix.Version = TypesMapper.CheckFieldExists(entity, "version") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.version, "version") } : null;

            // Fields of the entity other than these five are ignored.
            return dtCitrix;
        }
        #endregion
    }
}
