/*
 * Turns a dynamic record describing an exchange group into the gRPC ExchangeGroup message, one
 * property at a time, and then derives two key properties from the copied ids. A property is set
 * only when TypesMapper.CheckFieldExists reports the field on the entity; otherwise it is set to
 * null, so a field that is absent stays apart from one that is present but empty. String fields
 * are read through GetStringProperty and boolean fields through GetDefaultProperty.
 * ExchangeGroupKey and ExchangeServerKey are built by KeyMapper.BuildKey from the mapped ids and
 * the caller's installKey, so the id fields must be mapped before the keys.
 */
using System;
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers;

/// <summary>
/// Provides methods to map Common models to Protocol Buffers objects. 
/// It is used to map data models entities to their corresponding gRpc representations.
/// </summary>
public static partial class AssetMapper
{
    //===================================================
    //This is a generated file. Do not modify by hand.
    //Instead update the generation template.
    //===================================================

    /// <summary>
    /// Maps a dynamic object representing an exchange group to an <see cref="ExchangeGroup"/> object.
    /// </summary>
    /// <param name="entity">The dynamic object that contains the data for mapping to the <see cref="ExchangeGroup"/>.</param>
    /// <returns>An <see cref="ExchangeGroup"/> object populated with the data from the provided entity.</returns>
    /// <remarks>
    /// The method checks for the existence of specific fields within the entity and maps them accordingly.
    /// Fields mapped include: ExchangeGroupId, ExchangeGroupKey, ExchangeServerId, ExchangeServerKey, Name,
    /// DisplayName, GroupType, SamAccountName, Sid, SidHistory, SimpleDisplayName, RecipientType,
    /// RecipientTypeDetails, WindowsEmailAddress, Notes, PhoneticDisplayName, OrganizationalUnit,
    /// SeniorityIndex, IsHierarchicalGroup, IsDirSynced, Identity, IsValid, ExchangeVersion,
    /// DistinguishedName, Guid, WhenChangedUTC, WhenCreatedUTC.
    /// </remarks>
    private static ExchangeGroup DynamicToExchangeGroup(dynamic entity, string installKey)
    {


        // The message starts empty, and every property not assigned below keeps the message's own
        // default.
        ExchangeGroup result = new ExchangeGroup();

        // ExchangeGroupId
        var column_0 = (TypesMapper.CheckFieldExists(entity, "exchangeGroupId") ? new NullableString { Data = ((string)TypesMapper.GetStringProperty(entity.exchangeGroupId, "exchangeGroupId")) } : null);
        result.ExchangeGroupId = column_0;

        // ExchangeServerId
        var column_2 = (TypesMapper.CheckFieldExists(entity, "exchangeServerId") ? new NullableString { Data = ((string)TypesMapper.GetStringProperty(entity.exchangeServerId, "exchangeServerId")) } : null);
        result.ExchangeServerId = column_2;

        // Name
        var column_4 = (TypesMapper.CheckFieldExists(entity, "name") ? new NullableString { Data = ((string)TypesMapper.GetStringProperty(entity.name, "name")) } : null);
        result.Name = column_4;

        // DisplayName
        var column_6 = (TypesMapper.CheckFieldExists(entity, "displayName") ? new NullableString { Data = ((string)TypesMapper.GetStringProperty(entity.displayName, "displayName")) } : null);
        result.DisplayName = column_6;

        // GroupType
        var column_8 = (TypesMapper.CheckFieldExists(entity, "groupType") ? new NullableString { Data = ((string)TypesMapper.GetStringProperty(entity.groupType, "groupType")) } : null);
        result.GroupType = column_8;

        // SamAccountName
        var column_10 = (TypesMapper.CheckFieldExists(entity, "samAccountName") ? new NullableString { Data = ((string)TypesMapper.GetStringProperty(entity.samAccountName, "samAccountName")) } : null);
        result.SamAccountName = column_10;

        // Sid
        var column_11 = (TypesMapper.CheckFieldExists(entity, "sid") ? new NullableString { Data = ((string)TypesMapper.GetStringProperty(entity.sid, "sid")) } : null);
        result.Sid = column_11;

        // SidHistory
        var column_13 = (TypesMapper.CheckFieldExists(entity, "sidHistory") ? new NullableString { Data = ((string)TypesMapper.GetStringProperty(entity.sidHistory, "sidHistory")) } : null);
        result.SidHistory = column_13;

        // SimpleDisplayName
        var column_15 = (TypesMapper.CheckFieldExists(entity, "simpleDisplayName") ? new NullableString { Data = ((string)TypesMapper.GetStringProperty(entity.simpleDisplayName, "simpleDisplayName")) } : null);
        result.SimpleDisplayName = column_15;

        // RecipientType
        var column_17 = (TypesMapper.CheckFieldExists(entity, "recipientType") ? new NullableString { Data = ((string)TypesMapper.GetStringProperty(entity.recipientType, "recipientType")) } : null);
        result.RecipientType = column_17;

        // RecipientTypeDetails
        var column_19 = (TypesMapper.CheckFieldExists(entity, "recipientTypeDetails") ? new NullableString { Data = ((string)TypesMapper.GetStringProperty(entity.recipientTypeDetails, "recipientTypeDetails")) } : null);
        result.RecipientTypeDetails = column_19;

        // WindowsEmailAddress
        var column_21 = (TypesMapper.CheckFieldExists(entity, "windowsEmailAddress") ? new NullableString { Data = ((string)TypesMapper.GetStringProperty(entity.windowsEmailAddress, "windowsEmailAddress")) } : null);
        result.WindowsEmailAddress = column_21;

        // Notes
        var column_23 = (TypesMapper.CheckFieldExists(entity, "notes") ? new NullableString { Data = ((string)TypesMapper.GetStringProperty(entity.notes, "notes")) } : null);
        result.Notes = column_23;

        // PhoneticDisplayName
        var column_25 = (TypesMapper.CheckFieldExists(entity, "phoneticDisplayName") ? new NullableString { Data = ((string)TypesMapper.GetStringProperty(entity.phoneticDisplayName, "phoneticDisplayName")) } : null);
        result.PhoneticDisplayName = column_25;

        // OrganizationalUnit
        var column_27 = (TypesMapper.CheckFieldExists(entity, "organizationalUnit") ? new NullableString { Data = ((string)TypesMapper.GetStringProperty(entity.organizationalUnit, "organizationalUnit")) } : null);
        result.OrganizationalUnit = column_27;

        // SeniorityIndex
        var column_29 = (TypesMapper.CheckFieldExists(entity, "seniorityIndex") ? new NullableString { Data = ((string)TypesMapper.GetStringProperty(entity.seniorityIndex, "seniorityIndex")) } : null);
        result.SeniorityIndex = column_29;

        // IsHierarchicalGroup
        var column_31 = (TypesMapper.CheckFieldExists(entity, "isHierarchicalGroup") ? new NullableBool { Data = ((bool)TypesMapper.GetDefaultProperty(entity.isHierarchicalGroup, "isHierarchicalGroup")) } : null);
        result.IsHierarchicalGroup = column_31;

        // IsDirSynced
        var column_33 = (TypesMapper.CheckFieldExists(entity, "isDirSynced") ? new NullableBool { Data = ((bool)TypesMapper.GetDefaultProperty(entity.isDirSynced, "isDirSynced")) } : null);
        result.IsDirSynced = column_33;

        // Identity
        var column_35 = (TypesMapper.CheckFieldExists(entity, "identity") ? new NullableString { Data = ((string)TypesMapper.GetStringProperty(entity.identity, "identity")) } : null);
        result.Identity = column_35;

        // IsValid
        var column_37 = (TypesMapper.CheckFieldExists(entity, "isValid") ? new NullableBool { Data = ((bool)TypesMapper.GetDefaultProperty(entity.isValid, "isValid")) } : null);
        result.IsValid = column_37;

        // ExchangeVersion
        var column_39 = (TypesMapper.CheckFieldExists(entity, "exchangeVersion") ? new NullableString { Data = ((string)TypesMapper.GetStringProperty(entity.exchangeVersion, "exchangeVersion")) } : null);
        result.ExchangeVersion = column_39;

        // DistinguishedName
        var column_41 = (TypesMapper.CheckFieldExists(entity, "distinguishedName") ? new NullableString { Data = ((string)TypesMapper.GetStringProperty(entity.distinguishedName, "distinguishedName")) } : null);
        result.DistinguishedName = column_41;

        // Guid
        var column_43 = (TypesMapper.CheckFieldExists(entity, "guid") ? new NullableString { Data = ((string)TypesMapper.GetStringProperty(entity.guid, "guid")) } : null);
        result.Guid = column_43;

        // WhenChangedUTC
        var column_45 = (TypesMapper.CheckFieldExists(entity, "whenChangedUTC") ? new NullableString { Data = ((string)TypesMapper.GetStringProperty(entity.whenChangedUTC, "whenChangedUTC")) } : null);
        result.WhenChangedUTC = column_45;

        // WhenCreatedUTC
        var column_47 = (TypesMapper.CheckFieldExists(entity, "whenCreatedUTC") ? new NullableString { Data = ((string)TypesMapper.GetStringProperty(entity.whenCreatedUTC, "whenCreatedUTC")) } : null);
        result.WhenCreatedUTC = column_47;


        // This only aliases result and does not copy it, so the key assignments below change the
        // same message.
        var afterMappingResult = result;

        // A key is built only when its id was mapped. For example, an entity with exchangeGroupId
        // but no exchangeServerId ends up with ExchangeGroupKey set and ExchangeServerKey left
        // unset.
        if (afterMappingResult.ExchangeGroupId != null)
        {
            // BuildKey receives the id's Data, the entity type name "ExchangeGroup", installKey
            // and two nulls, and how these are combined is left to KeyMapper.
            afterMappingResult.ExchangeGroupKey = new NullableString { Data = KeyMapper.BuildKey(afterMappingResult.ExchangeGroupId.Data, "ExchangeGroup", installKey, null, null) };
        }
        if (afterMappingResult.ExchangeServerId != null)
        {
            // Both key calls pass the same installKey and differ only in the type name
            // ("ExchangeServer" here), so this key is built the same way as the group key.
            afterMappingResult.ExchangeServerKey = new NullableString { Data = KeyMapper.BuildKey(afterMappingResult.ExchangeServerId.Data, "ExchangeServer", installKey, null, null) };
        }
        // The returned message is the instance created at the start of the method, with any keys
        // now filled in.
        return afterMappingResult;
    }
}
