/*
 * Converts a loosely typed configuration record, read through dynamic member lookup, into the
 * generated Configuration message of the sync gRPC contract. The single method sorts fields into
 * two groups. Optional fields are probed with TypesMapper.CheckFieldExists and, when present,
 * wrapped in a NullableString, NullableBoolean or NullableInt32 message whose Data comes from a
 * TypesMapper getter chosen by kind. The remaining fields are copied straight across. Every member
 * access and conversion is bound at run time, so a mismatch between a source value's type and the
 * target property shows up only when the method runs.
 */
namespace PrineMex.Syncer.EntityMappers;

using Google.Protobuf.WellKnownTypes;
using Google.Protobuf;
using Ralvorix.Sync.GRPC;
using System.Runtime.CompilerServices;
using NullableString = Ralvorix.Stream.GRPC.NullableString;
using NullableInt32 = Ralvorix.Stream.GRPC.NullableInt32;

public static partial class SyncMapper
{ 
    /// <summary>
    /// Takes the source as dynamic, so any object exposing the expected members can be mapped. Each
    /// entity.x access and each assignment is resolved by the runtime binder, and a value whose
    /// runtime type cannot convert to the target property type makes the binder throw rather than
    /// being skipped. Builds a new message on each call.
    /// </summary>
    private static Configuration DynamicToConfiguration(dynamic entity)
    {
        // ConfigurationId is read without an existence check, as are the directly copied fields
        // further down such as FirstRun and LastUpdateCheck, so the source must expose all of them
        // for the mapping to bind.
        var result = new Configuration
        {
            ConfigurationId = entity.configurationId
        };

        // Optional-field pattern used throughout: the key is probed by name first, and the value
        // is read and wrapped only when it exists. The string passed to the getter matches the
        // member being read, so renaming a source field means changing both the dynamic access and
        // the string together.
        if (TypesMapper.CheckFieldExists(entity, "licenseKey")) 
        {
            result.LicenseKey = new NullableString { Data = TypesMapper.GetStringProperty(entity.licenseKey, "licenseKey") };
        }
        else
        {
            // A missing key leaves the wrapper message unset rather than holding an empty or
            // default Data. A consumer can therefore tell "not supplied" apart from an explicit
            // empty string, false or zero.
            result.LicenseKey = null;
        }

        if (TypesMapper.CheckFieldExists(entity, "dateFrom"))
        {
            // Date fields go through GetDateTimeProperty and land in a NullableString, so the date
            // is carried in string form rather than as a protobuf Timestamp. The same holds for
            // DateTo, TrialDateTo and AgentsTrialDateTo.
            result.DateFrom = new NullableString { Data = TypesMapper.GetDateTimeProperty(entity.dateFrom, "dateFrom") };
        }
        else
        {
            result.DateFrom = null;
        }


        if (TypesMapper.CheckFieldExists(entity, "dateTo"))
        {
            result.DateTo = new NullableString { Data = TypesMapper.GetDateTimeProperty(entity.dateTo, "dateTo") };
        }
        else
        {
            result.DateTo = null;
        }

        if (TypesMapper.CheckFieldExists(entity, "wolCommand"))
        {
            result.WolCommand = new NullableString { Data = TypesMapper.GetStringProperty(entity.wolCommand, "wolCommand") };
        }
        else
        {
            result.WolCommand = null;
        }

        if (TypesMapper.CheckFieldExists(entity, "wolRemovePoint"))
        {
            // Boolean wrappers use GetDefaultProperty rather than a typed getter. Whatever it
            // returns must already be convertible to bool at run time for the Data assignment to
            // bind.
            result.WolRemovePoint = new NullableBoolean { Data = TypesMapper.GetDefaultProperty(entity.wolRemovePoint, "wolRemovePoint") };
        }
        else
        {
            result.WolRemovePoint = null;
        }

        if (TypesMapper.CheckFieldExists(entity, "actionPath"))
        {
            result.ActionPath = new NullableString { Data = TypesMapper.GetStringProperty(entity.actionPath, "actionPath") };
        }
        else
        {
            result.ActionPath = null;
        }

        if (TypesMapper.CheckFieldExists(entity, "trialDateTo"))
        {
            result.TrialDateTo = new NullableString { Data = TypesMapper.GetDateTimeProperty(entity.trialDateTo, "trialDateTo") };
        }
        else
        {
            result.TrialDateTo = null;
        }

        if (TypesMapper.CheckFieldExists(entity, "schemaVersion"))
        {
            // Integer wrappers follow the same rule. For example, a source schemaVersion of 3
            // binds to Data as 3, whereas a value the binder cannot turn into an int throws at
            // this line.
            result.SchemaVersion = new NullableInt32 { Data = TypesMapper.GetDefaultProperty(entity.schemaVersion, "schemaVersion") };
        }
        else
        {
            result.SchemaVersion = null;
        }

        if (TypesMapper.CheckFieldExists(entity, "trialMode"))
        {
            result.TrialMode = new NullableBoolean { Data = TypesMapper.GetDefaultProperty(entity.trialMode, "trialMode") };
        }
        else
        {
            result.TrialMode = null;
        }

        // Mapping: firstRun                  => FirstRun
        result.FirstRun = entity.firstRun;

        // Mapping: reportRefresh             => ReportRefresh
        result.ReportRefresh = entity.reportRefresh;

        // Mapping: assetDashboard            => AssetDashboard
        result.AssetDashboard = entity.assetDashboard;

        // Mapping: updateCheck               => UpdateCheck
        result.UpdateCheck = entity.updateCheck;

        // Mapping: lastUpdateCheck           => LastUpdateCheck
        result.LastUpdateCheck = TypesMapper.GetDateTimeProperty(entity.lastUpdateCheck, "lastUpdateCheck");
        
        if (TypesMapper.CheckFieldExists(entity, "qrCodeHostName"))
        {
            // From here on, string wrappers use GetDefaultProperty instead of GetStringProperty,
            // so its result is bound to Data as returned. The string-specific getter is used only
            // for LicenseKey, WolCommand and ActionPath above.
            result.QrCodeHostName = new NullableString { Data = TypesMapper.GetDefaultProperty(entity.qrCodeHostName, "qrCodeHostName") };
        }
        else
        {
            result.QrCodeHostName = null;
        }

        // Mapping: massEditInfo              => MassEditInfo
        result.MassEditInfo = entity.massEditInfo;

        // Mapping: renameWorkGroupCredential => RenameWorkGroupCredential
        result.RenameWorkGroupCredential = entity.renameWorkGroupCredential;

        // Mapping: wolport                   => WolPort
        result.WolPort = entity.wolport;

        if (TypesMapper.CheckFieldExists(entity, "defaultPackageShare"))
        {
            result.DefaultPackageShare = new NullableString { Data = TypesMapper.GetDefaultProperty(entity.defaultPackageShare, "defaultPackageShare") };
        }
        else
        {
            result.DefaultPackageShare = null;
        }

        if (TypesMapper.CheckFieldExists(entity, "latestBriviVelVersion"))
        {
            result.LatestBriviVelVersion = new NullableString { Data = TypesMapper.GetDefaultProperty(entity.latestBriviVelVersion, "latestBriviVelVersion") };
        }
        else
        {
            result.LatestBriviVelVersion = null;
        }

        if (TypesMapper.CheckFieldExists(entity, "defaultShareUserName"))
        {
            result.DefaultShareUserName = new NullableString { Data = TypesMapper.GetDefaultProperty(entity.defaultShareUserName, "defaultShareUserName") };
        }
        else
        {
            result.DefaultShareUserName = null;
        }

        if (TypesMapper.CheckFieldExists(entity, "assetState"))
        {
            result.AssetState = new NullableString { Data = TypesMapper.GetDefaultProperty(entity.assetState, "assetState") };
        }
        else
        {
            result.AssetState = null;
        }

        if (TypesMapper.CheckFieldExists(entity, "deploymentRunMode"))
        {
            // DeploymentRunMode joins SchemaVersion, AgentsTrialMode, LanguageUpdate and
            // DefaultShareKeyHash as integer wrappers. Each is left null, not zero, when its key
            // is absent.
            result.DeploymentRunMode = new NullableInt32 { Data = TypesMapper.GetDefaultProperty(entity.deploymentRunMode, "deploymentRunMode") };
        }
        else
        {
            result.DeploymentRunMode = null;
        }

        // Mapping: doNotShrinkLogFiles       => DoNotShrinkLogFiles
        result.DoNotShrinkLogFiles = entity.doNotShrinkLogFiles;

        if (TypesMapper.CheckFieldExists(entity, "forceHttps"))
        {
            result.ForceHttps = new NullableBoolean { Data = TypesMapper.GetDefaultProperty(entity.forceHttps, "forceHttps") };
        }
        else
        {
            result.ForceHttps = null;
        }

        if (TypesMapper.CheckFieldExists(entity, "showBanner"))
        {
            result.ShowBanner = new NullableBoolean { Data = TypesMapper.GetDefaultProperty(entity.showBanner, "showBanner") };
        }
        else
        {
            result.ShowBanner = null;
        }

        if (TypesMapper.CheckFieldExists(entity, "banner"))
        {
            result.Banner = new NullableString { Data = TypesMapper.GetDefaultProperty(entity.banner, "banner") };
        }
        else
        {
            result.Banner = null;
        }

        if (TypesMapper.CheckFieldExists(entity, "adminLogin"))
        {
            result.AdminLogin = new NullableBoolean { Data = TypesMapper.GetDefaultProperty(entity.adminLogin, "adminLogin") };
        }
        else
        {
            result.AdminLogin = null;
        }

        if (TypesMapper.CheckFieldExists(entity, "agentsTrialMode"))
        {
            result.AgentsTrialMode = new NullableInt32 { Data = TypesMapper.GetDefaultProperty(entity.agentsTrialMode, "agentsTrialMode") };
        }
        else
        {
            result.AgentsTrialMode = null;
        }

        // AgentsTrialDateTo follows the DateFrom handling: its value passes through
        // GetDateTimeProperty before being stored as string Data, unlike the neighbouring fields,
        // which go through GetDefaultProperty.
        if (TypesMapper.CheckFieldExists(entity, "agentsTrialDateTo"))
        {
            result.AgentsTrialDateTo = new NullableString { Data = TypesMapper.GetDateTimeProperty(entity.agentsTrialDateTo, "agentsTrialDateTo") };
        }
        else
        {
            result.AgentsTrialDateTo = null;
        }

        if (TypesMapper.CheckFieldExists(entity, "webSiteAccess"))
        {
            result.WebSiteAccess = new NullableString { Data = TypesMapper.GetDefaultProperty(entity.webSiteAccess, "webSiteAccess") };
        }
        else
        {
            result.WebSiteAccess = null;
        }

        // Mapping: showRoleChanges           => ShowRoleChanges
        result.ShowRoleChanges = entity.showRoleChanges;

        // Mapping: defaultLanguage           => DefaultLanguage
        result.DefaultLanguage = entity.defaultLanguage;

        if (TypesMapper.CheckFieldExists(entity, "languageUpdate"))
        {
            result.LanguageUpdate = new NullableInt32 { Data = TypesMapper.GetDefaultProperty(entity.languageUpdate, "languageUpdate") };
        }
        else
        {
            result.LanguageUpdate = null;
        }

        if (TypesMapper.CheckFieldExists(entity, "serverCurrentlyUpdating"))
        {
            // ServerCurrentlyUpdating is mapped into a string wrapper, not a boolean one, so its
            // Data is whatever GetDefaultProperty yields for that key, bound as a string.
            result.ServerCurrentlyUpdating = new NullableString { Data = TypesMapper.GetDefaultProperty(entity.serverCurrentlyUpdating, "serverCurrentlyUpdating") };
        }
        else
        {
            result.ServerCurrentlyUpdating = null;
        }

        if (TypesMapper.CheckFieldExists(entity, "rebuildTicketIndex"))
        {
            result.RebuildTicketIndex = new NullableBoolean { Data = TypesMapper.GetDefaultProperty(entity.rebuildTicketIndex, "rebuildTicketIndex") };
        }
        else
        {
            result.RebuildTicketIndex = null;
        }

        if (TypesMapper.CheckFieldExists(entity, "rebuildKbIndex"))
        {
            result.RebuildKbIndex = new NullableBoolean { Data = TypesMapper.GetDefaultProperty(entity.rebuildKbIndex, "rebuildKbIndex") };
        }
        else
        {
            result.RebuildKbIndex = null;
        }

        // Mapping: useFileEncryption         => UseFileEncryption
        result.UseFileEncryption = entity.useFileEncryption;

        if (TypesMapper.CheckFieldExists(entity, "latestDalteLorClientVersion"))
        {
            result.LatestDalteLorClientVersion = new NullableString { Data = TypesMapper.GetDefaultProperty(entity.latestDalteLorClientVersion, "latestDalteLorClientVersion") };
        }
        else
        {
            result.LatestDalteLorClientVersion = null;
        }

        if (TypesMapper.CheckFieldExists(entity, "hideCloudTab"))
        {
            result.HideCloudTab = new NullableBoolean { Data = TypesMapper.GetDefaultProperty(entity.hideCloudTab, "hideCloudTab") };
        }
        else
        {
            result.HideCloudTab = null;
        }

        // Mapping: alertReportRefresh        => AlertReportRefresh
        result.AlertReportRefresh = entity.alertReportRefresh;

        // DefaultShareKeyHash is stored in an integer wrapper, so the value GetDefaultProperty
        // returns must bind to an int at run time. Any other runtime type makes the assignment
        // throw.
        if (TypesMapper.CheckFieldExists(entity, "defaultShareKeyHash"))
        {
            result.DefaultShareKeyHash = new NullableInt32 { Data = TypesMapper.GetDefaultProperty(entity.defaultShareKeyHash, "defaultShareKeyHash") };
        }
        else
        {
            result.DefaultShareKeyHash = null;
        }

        // Mapping: installationMode          => InstallationMode
        result.InstallationMode = entity.installationMode;

        // By this point each optional field is either wrapped or left unset, and every direct copy
        // has either bound or thrown. The caller therefore receives a fully populated message or
        // an exception, never a half-filled result.
        return result;
    }
}
