/*
 * Converts a loosely typed software record into the gRPC Software message as part of the
 * AssetMapper partial class. Each optional wrapper is filled only when
 * TypesMapper.CheckFieldExists reports the matching key, so a missing key stays null rather than
 * becoming an empty value. After the main mapping, the source is attached and two fallbacks run
 * for install date and version, which must come after the initializer because they test what it
 * produced.
 */
using Grpc.Core;
using Grpc.Net.Client;
using Ralvorix.Asset.GRPC;
using Newtonsoft.Json;

using Ralvorix.AsServer.GRPC;
using Ralvorix.AssetCommon.GRPC;
using Ralvorix.Model.AssetCommon;
using Ralvorix.Model.AsServer;
using Ralvorix.Model.Configuration;
using Ralvorix.Model.Scanning;
using PrineMex.Logging;
using SqlKata;
using System;
using System.Collections.Concurrent;
using System.Dynamic;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Security.Cryptography.X509Certificates;
using Diagnostics = System.Diagnostics;
using NullableString = Ralvorix.Stream.GRPC.NullableString;
using Security = System.Security;
using Software = Ralvorix.Asset.GRPC.Software;
using NullableInt64 = Ralvorix.Asset.GRPC.NullableInt64;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// Reads fields by name through dynamic dispatch, so key spelling and types are checked only at
    /// run time; text fields go through GetStringProperty, dates through GetDateTimeProperty into
    /// string wrappers, flags and numbers through GetDefaultProperty, and nested metadata through
    /// SoftwareToSoftwareMetadata.
    /// </summary>
    private static Software DynamicToSoftware(dynamic entity)
    {
        // Null here means the field was absent, while a wrapper whose Data is empty means it was
        // present, so readers of the message can tell the two apart.
        var software = new Software
        {
            SoftwareId = TypesMapper.CheckFieldExists(entity, "softwareId") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.softwareId, "softwareId") } : null,
            SoftwareUnionId = TypesMapper.CheckFieldExists(entity, "softwareUnionId") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.softwareUnionId, "softwareUnionId") } : null,
            InstallDate = TypesMapper.CheckFieldExists(entity, "installDateUtc") ? new NullableString { Data = TypesMapper.GetDateTimeProperty(entity.installDateUtc, "installDateUtc") } : null,
            InstallDateStr = TypesMapper.CheckFieldExists(entity, "installDate") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.installDate, "installDateStr") } : null,
            LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new NullableString { Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged") } : null,
            CurrentUser = TypesMapper.CheckFieldExists(entity, "currentUser") ? new NullableBool { Data = TypesMapper.GetDefaultProperty(entity.currentUser, "currentUser") } : null,
            Msi = TypesMapper.CheckFieldExists(entity, "msi") ? new NullableBool { Data = TypesMapper.GetDefaultProperty(entity.msi, "msi") } : null,
            SoftwareName = TypesMapper.CheckFieldExists(entity, "softwareName") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.softwareName, "softwareName") } : null,
            SoftwarePublisher = TypesMapper.CheckFieldExists(entity, "softwarePublisher") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.softwarePublisher, "softwarePublisher") } : null,
            Approved = TypesMapper.CheckFieldExists(entity, "approved") ? new NullableInt64 { Data = TypesMapper.GetDefaultProperty(entity.approved, "approved") } : null,
            OsTypeId = TypesMapper.CheckFieldExists(entity, "osTypeId") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.osTypeId, "osTypeId") } : null,
            Added = TypesMapper.CheckFieldExists(entity, "added") ? new NullableString { Data = TypesMapper.GetDateTimeProperty(entity.added, "added") } : null,
            SoftwareKind = TypesMapper.CheckFieldExists(entity, "softwareKind") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.softwareKind, "softwareKind") } : null,
            Version = TypesMapper.CheckFieldExists(entity, "version")? new NullableString { Data = TypesMapper.GetStringProperty(entity.version, "version") } : null,
            Release = TypesMapper.CheckFieldExists(entity, "release") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.release, "release") } : null,
            Architecture = TypesMapper.CheckFieldExists(entity, "architecture") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.architecture, "architecture") } : null,
            Desired = TypesMapper.CheckFieldExists(entity, "desired") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.desired, "desired") } : null,
            Status = TypesMapper.CheckFieldExists(entity, "status") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.status, "status") } : null,
            Error = TypesMapper.CheckFieldExists(entity, "error") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.error, "error") } : null,
            Description = TypesMapper.CheckFieldExists(entity, "description") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.description, "description") } : null,
            Path = TypesMapper.CheckFieldExists(entity, "path") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.path, "path") } : null,
            Size = TypesMapper.CheckFieldExists(entity, "size")? new NullableInt64 { Data = TypesMapper.GetDefaultProperty(entity.size, "size") } : null,
            SoftwareMetadata = TypesMapper.CheckFieldExists(entity, "softwareMetadata") ? new NullableSoftwareMetadata { Data = SoftwareToSoftwareMetadata(entity.softwareMetadata) } : null
        };

        // Source is built from the whole entity rather than one key, so it is set outside the
        // per-field initializer.
        software.Source = MapSoftwareSource(entity);
        
        // Falls back to installDate when installDateUtc is absent. For an entity with only
        // installDate, InstallDateStr keeps its raw string and InstallDate gets its date
        // conversion; with both keys present, InstallDate comes from installDateUtc and
        // installDate only feeds InstallDateStr.
        if (software.InstallDate is null)
        {
            // Stays null if neither date key exists, matching how the initializer treats missing
            // fields.
            software.InstallDate = TypesMapper.CheckFieldExists(entity, "installDate")
                ? new NullableString { Data = TypesMapper.GetDateTimeProperty(entity.installDate, "installDate") }
                : null;
        }

        // Prefers version and uses softwareVersion only when version is absent, so an entity with
        // both keeps version; with neither, Version remains null.
        if (software.Version is null)
            software.Version = TypesMapper.CheckFieldExists(entity, "softwareVersion")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.softwareVersion, "softwareVersion") }
                : null;

        // Always returns a new message, though any of its fields may still be null.
        return software;
    }
}
