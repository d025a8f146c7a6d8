/*
 * Converts a dynamically typed entity into a gRPC AirWatchApplication message one field at a time.
 * Each property is first probed with TypesMapper.CheckFieldExists. When it exists, its value is
 * read through a TypesMapper getter and wrapped in a nullable wrapper message; when it is absent,
 * the field is set to null. Nine fields are read as strings, and isManaged is read through the
 * default getter into a boolean wrapper.
 */
using System;
using LsAssetGrpc = Ralvorix.Asset.GRPC;
using LsCommonGrpc = Ralvorix.AssetCommon.GRPC;
using NullableString = Ralvorix.Stream.GRPC.NullableString;

namespace PrineMex.Syncer.EntityMappers;

/// <summary>
/// This is the mapping class that maps different types of assets to the gRPC asset classes.
/// Some props can also vary in case they're not up to date with our code stack. We have some helper methods that
/// automatically check if a property exists or not and act accordingly.
/// </summary>
public static partial class AssetMapper
{
    #region Other asset types

    /// <summary>
    /// Because entity is dynamic, member access binds at runtime, so every access below is guarded
    /// by an existence check first; the assignments are independent of one another.
    /// </summary>
    private static LsAssetGrpc.AirWatchApplication DynamicToDeprecatedAirWatchApplication(dynamic entity)
    {
        var result = new LsAssetGrpc.AirWatchApplication();
        // For example, an entity without airWatchApplicationId yields a null
        // AirWatchApplicationId, while one that has it gets a NullableString whose Data comes from
        // GetStringProperty, which is also given the field name.
        result.AirWatchApplicationId =
            TypesMapper.CheckFieldExists(entity, "airWatchApplicationId")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.airWatchApplicationId, "airWatchApplicationId") }
                : null;
            
            
        result.Name =
            TypesMapper.CheckFieldExists(entity, "name")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.name, "name") }
                : null;
            
            
        result.Version =
            TypesMapper.CheckFieldExists(entity, "version")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.version, "version") }
                : null;
        
        result.BuildVersion =
            TypesMapper.CheckFieldExists(entity, "buildVersion")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.buildVersion, "buildVersion") }
                : null;
        
        result.Status =
            TypesMapper.CheckFieldExists(entity, "status")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.status, "status") }
                : null;
        
        // Size goes through the same string getter as the text fields, not a numeric one.
        result.Size =
            TypesMapper.CheckFieldExists(entity, "size")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.size, "size") }
                : null;
        
        result.ApplicationIdentifier =
            TypesMapper.CheckFieldExists(entity, "applicationIdentifier")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.applicationIdentifier, "applicationIdentifier") }
                : null;
        
        result.Type =
            TypesMapper.CheckFieldExists(entity, "type")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.type, "type") }
                : null;
        
        // Unlike the string fields, this uses GetDefaultProperty and the asset namespace's own
        // NullableBool wrapper.
        result.IsManaged =
            
            TypesMapper.CheckFieldExists(entity, "isManaged")
                    ? new LsAssetGrpc.NullableBool { Data = TypesMapper.GetDefaultProperty(entity.isManaged, "isManaged") }
                    : null;
        
        // LastChanged stays a string here; no date parsing is done.
        result.LastChanged =
            TypesMapper.CheckFieldExists(entity, "lastChanged")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.lastChanged, "lastChanged") }
                : null;
        
        return result;
    }

    #endregion
}
