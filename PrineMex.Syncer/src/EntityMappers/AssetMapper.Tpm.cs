/*
 * Builds a Tpm message from a dynamically typed entity by copying ten named fields through
 * TypesMapper helpers. Each field is set only when CheckFieldExists reports it on the entity;
 * otherwise it stays null, so a missing field stays distinct from a present value such as false or
 * an empty string.
 */
using Google.Protobuf.WellKnownTypes;
using Ralvorix.Asset.GRPC;
using Ralvorix.Model.Asset;
using Ralvorix.Model.MasterData;
using Ralvorix.Stream.GRPC;
using TypesMapper = PrineMex.Syncer.EntityMappers.TypesMapper;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// String fields are read with GetStringProperty and the three initial-value flags with
        /// GetDefaultProperty, then cast; because entity is dynamic, these casts are checked only
        /// at run time.
        /// </summary>
        private static Tpm DynamicToTpm(dynamic entity)
        {
                        // lastChanged is read with GetDateTimeProperty but stored in a
                        // NullableString, so its result is cast to string. Example: an entity
                        // holding only tpmId and isOwnedInitialValue yields a Tpm with those two
                        // wrappers set and the other eight null.
                        var tpm = new Tpm()
            {
                                TpmId = TypesMapper.CheckFieldExists(entity, "tpmId") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity, "tpmId") } : null,

                
                                IsActivatedInitialValue = TypesMapper.CheckFieldExists(entity, "isActivatedInitialValue") ? new NullableBool { Data = (bool)TypesMapper.GetDefaultProperty(entity, "isActivatedInitialValue") } : null,

                
                                IsEnabledInitialValue = TypesMapper.CheckFieldExists(entity, "isEnabledInitialValue") ? new NullableBool { Data = (bool)TypesMapper.GetDefaultProperty(entity, "isEnabledInitialValue") } : null,

                
                                IsOwnedInitialValue = TypesMapper.CheckFieldExists(entity, "isOwnedInitialValue") ? new NullableBool { Data = (bool)TypesMapper.GetDefaultProperty(entity, "isOwnedInitialValue") } : null,

                
                                SpecVersion = TypesMapper.CheckFieldExists(entity, "specVersion") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity, "specVersion") } : null,

                
                                ManufacturerVersion = TypesMapper.CheckFieldExists(entity, "manufacturerVersion") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity, "manufacturerVersion") } : null,

                
                                ManufacturerVersionInfo = TypesMapper.CheckFieldExists(entity, "manufacturerVersionInfo") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity, "manufacturerVersionInfo") } : null,

                
                                ManufacturerId = TypesMapper.CheckFieldExists(entity, "manufacturerId") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity, "manufacturerId") } : null,

                
                                PhysicalPresenceVersionInfo = TypesMapper.CheckFieldExists(entity, "physicalPresenceVersionInfo") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity, "physicalPresenceVersionInfo") } : null,

                
                                LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new NullableString { Data = (string)TypesMapper.GetDateTimeProperty(entity, "lastChanged") } : null

                
            };
            // A new Tpm is returned on each call, even when none of the ten fields exist, in which
            // case every field is null.
            return tpm;
        }
    }
}
