// The item mappers AssetMapper.ListsCToL.cs (DynamicToComputerSystemList, DynamicToDiskDriveList) and
// AssetMapper.ListsLToP.cs (DynamicToOperatingSystemList) call, as their neighbours are (AssetMapper.ComputerSystemProduct.cs,
// AssetMapper.OperatingSystemRecoveryConfiguration.cs): each field of the message from
// the record's property of the same name, set only when the record has it. The operating system's fields are the
// OperatingSystem message's (the Asset schema's properties); the computer system's those of PrineMex.Domain's
// ComputerSystem; the disk drive's message holds only its id.
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        private static ComputerSystem DynamicToComputerSystem(dynamic entity)
        {
            return new ComputerSystem
            {
                ComputerSystemId = TypesMapper.CheckFieldExists(entity, "computerSystemId") ? new NullableInt
                { Data = TypesMapper.GetDefaultProperty(entity.computerSystemId, "computerSystemId") } : null,
                AssetId = TypesMapper.CheckFieldExists(entity, "assetId") ? new NullableInt
                { Data = TypesMapper.GetDefaultProperty(entity.assetId, "assetId") } : null,
                DomainRole = TypesMapper.CheckFieldExists(entity, "domainRole") ? new NullableInt
                { Data = TypesMapper.GetDefaultProperty(entity.domainRole, "domainRole") } : null
            };
        }

        private static DiskDrive DynamicToDiskDrive(dynamic entity)
        {
            return new DiskDrive
            {
                DiskDriveId = TypesMapper.CheckFieldExists(entity, "diskDriveId") ? new NullableString
                { Data = TypesMapper.GetStringProperty(entity.diskDriveId, "diskDriveId") } : null
            };
        }

        private static Ralvorix.Asset.GRPC.OperatingSystem DynamicToOperatingSystem(dynamic entity)
        {
            return new Ralvorix.Asset.GRPC.OperatingSystem
            {
                OperatingSystemId = TypesMapper.CheckFieldExists(entity, "operatingSystemId") ? new NullableString
                { Data = TypesMapper.GetStringProperty(entity.operatingSystemId, "operatingSystemId") } : null,

                BuildType = TypesMapper.CheckFieldExists(entity, "buildType") ? new NullableString
                { Data = TypesMapper.GetStringProperty(entity.buildType, "buildType") } : null,

                Caption = TypesMapper.CheckFieldExists(entity, "caption") ? new NullableString
                { Data = TypesMapper.GetStringProperty(entity.caption, "caption") } : null,

                CodeSet = TypesMapper.CheckFieldExists(entity, "codeSet") ? new NullableString
                { Data = TypesMapper.GetStringProperty(entity.codeSet, "codeSet") } : null,

                CountryCode = TypesMapper.CheckFieldExists(entity, "countryCode") ? new NullableString
                { Data = TypesMapper.GetStringProperty(entity.countryCode, "countryCode") } : null,

                CurrentTimezone = TypesMapper.CheckFieldExists(entity, "currentTimezone") ? new()
                {
                    Data = TypesMapper.GetDefaultProperty(entity.currentTimezone, "currentTimezone")
                } : null,

                DataExecutionPrevention32BitApplications = TypesMapper.CheckFieldExists(entity, "dataExecutionPrevention32BitApplications") ? new()
                {
                    Data = TypesMapper.GetDefaultProperty(entity.dataExecutionPrevention32BitApplications, "dataExecutionPrevention32BitApplications")
                } : null,

                DataExecutionPreventionAvailable = TypesMapper.CheckFieldExists(entity, "dataExecutionPreventionAvailable") ? new()
                {
                    Data = TypesMapper.GetDefaultProperty(entity.dataExecutionPreventionAvailable, "dataExecutionPreventionAvailable")
                } : null,

                DataExecutionPreventionDrivers = TypesMapper.CheckFieldExists(entity, "dataExecutionPreventionDrivers") ? new()
                {
                    Data = TypesMapper.GetDefaultProperty(entity.dataExecutionPreventionDrivers, "dataExecutionPreventionDrivers")
                } : null,

                DataExecutionPreventionSupportPolicy = TypesMapper.CheckFieldExists(entity, "dataExecutionPreventionSupportPolicy") ? new()
                {
                    Data = TypesMapper.GetDefaultProperty(entity.dataExecutionPreventionSupportPolicy, "dataExecutionPreventionSupportPolicy")
                } : null,

                Debug = TypesMapper.CheckFieldExists(entity, "debug") ? new()
                {
                    Data = TypesMapper.GetDefaultProperty(entity.debug, "debug")
                } : null,

                EncryptionLevel = TypesMapper.CheckFieldExists(entity, "encryptionLevel") ? new()
                {
                    Data = TypesMapper.GetDefaultProperty(entity.encryptionLevel, "encryptionLevel")
                } : null,

                ForegroundApplicationBoost = TypesMapper.CheckFieldExists(entity, "foregroundApplicationBoost") ? new()
                {
                    Data = TypesMapper.GetDefaultProperty(entity.foregroundApplicationBoost, "foregroundApplicationBoost")
                } : null,

                InstallDate = TypesMapper.CheckFieldExists(entity, "installDate") ? new NullableString
                { Data = TypesMapper.GetDateTimeProperty(entity.installDate, "installDate") } : null,

                LargeSystemCache = TypesMapper.CheckFieldExists(entity, "largeSystemCache") ? new()
                {
                    Data = TypesMapper.GetDefaultProperty(entity.largeSystemCache, "largeSystemCache")
                } : null,

                MaxProcessMemorySize = TypesMapper.CheckFieldExists(entity, "maxProcessMemorySize") ? new()
                {
                    Data = TypesMapper.GetDefaultProperty(entity.maxProcessMemorySize, "maxProcessMemorySize")
                } : null,

                NumberOfLicensedUsers = TypesMapper.CheckFieldExists(entity, "numberOfLicensedUsers") ? new()
                {
                    Data = TypesMapper.GetDefaultProperty(entity.numberOfLicensedUsers, "numberOfLicensedUsers")
                } : null,

                Organization = TypesMapper.CheckFieldExists(entity, "organization") ? new NullableString
                { Data = TypesMapper.GetStringProperty(entity.organization, "organization") } : null,

                OsLanguage = TypesMapper.CheckFieldExists(entity, "osLanguage") ? new()
                {
                    Data = TypesMapper.GetDefaultProperty(entity.osLanguage, "osLanguage")
                } : null,

                OsProductSuite = TypesMapper.CheckFieldExists(entity, "osProductSuite") ? new()
                {
                    Data = TypesMapper.GetDefaultProperty(entity.osProductSuite, "osProductSuite")
                } : null,

                OsType = TypesMapper.CheckFieldExists(entity, "osType") ? new()
                {
                    Data = TypesMapper.GetDefaultProperty(entity.osType, "osType")
                } : null,

                OtherTypeDescription = TypesMapper.CheckFieldExists(entity, "otherTypeDescription") ? new NullableString
                { Data = TypesMapper.GetStringProperty(entity.otherTypeDescription, "otherTypeDescription") } : null,

                PlusProductId = TypesMapper.CheckFieldExists(entity, "plusProductId") ? new NullableString
                { Data = TypesMapper.GetStringProperty(entity.plusProductId, "plusProductId") } : null,

                PlusVersionNumber = TypesMapper.CheckFieldExists(entity, "plusVersionNumber") ? new NullableString
                { Data = TypesMapper.GetStringProperty(entity.plusVersionNumber, "plusVersionNumber") } : null,

                ProductType = TypesMapper.CheckFieldExists(entity, "productType") ? new()
                {
                    Data = TypesMapper.GetDefaultProperty(entity.productType, "productType")
                } : null,

                RegisteredUser = TypesMapper.CheckFieldExists(entity, "registeredUser") ? new NullableString
                { Data = TypesMapper.GetStringProperty(entity.registeredUser, "registeredUser") } : null,

                SerialNumber = TypesMapper.CheckFieldExists(entity, "serialNumber") ? new NullableString
                { Data = TypesMapper.GetStringProperty(entity.serialNumber, "serialNumber") } : null,

                ServicePackMajorVersion = TypesMapper.CheckFieldExists(entity, "servicePackMajorVersion") ? new()
                {
                    Data = TypesMapper.GetDefaultProperty(entity.servicePackMajorVersion, "servicePackMajorVersion")
                } : null,

                ServicePackMinorVersion = TypesMapper.CheckFieldExists(entity, "servicePackMinorVersion") ? new()
                {
                    Data = TypesMapper.GetDefaultProperty(entity.servicePackMinorVersion, "servicePackMinorVersion")
                } : null,

                SizeStoredInPagingFiles = TypesMapper.CheckFieldExists(entity, "sizeStoredInPagingFiles") ? new()
                {
                    Data = TypesMapper.GetDefaultProperty(entity.sizeStoredInPagingFiles, "sizeStoredInPagingFiles")
                } : null,

                SuiteMask = TypesMapper.CheckFieldExists(entity, "suiteMask") ? new()
                {
                    Data = TypesMapper.GetDefaultProperty(entity.suiteMask, "suiteMask")
                } : null,

                SystemDevice = TypesMapper.CheckFieldExists(entity, "systemDevice") ? new NullableString
                { Data = TypesMapper.GetStringProperty(entity.systemDevice, "systemDevice") } : null,

                SystemDrive = TypesMapper.CheckFieldExists(entity, "systemDrive") ? new NullableString
                { Data = TypesMapper.GetStringProperty(entity.systemDrive, "systemDrive") } : null,

                TotalVirtualMemorySize = TypesMapper.CheckFieldExists(entity, "totalVirtualMemorySize") ? new()
                {
                    Data = TypesMapper.GetDefaultProperty(entity.totalVirtualMemorySize, "totalVirtualMemorySize")
                } : null,

                TotalVisibleMemorySize = TypesMapper.CheckFieldExists(entity, "totalVisibleMemorySize") ? new()
                {
                    Data = TypesMapper.GetDefaultProperty(entity.totalVisibleMemorySize, "totalVisibleMemorySize")
                } : null,

                Version = TypesMapper.CheckFieldExists(entity, "version") ? new NullableString
                { Data = TypesMapper.GetStringProperty(entity.version, "version") } : null,

                WindowsDirectory = TypesMapper.CheckFieldExists(entity, "windowsDirectory") ? new NullableString
                { Data = TypesMapper.GetStringProperty(entity.windowsDirectory, "windowsDirectory") } : null,

                LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new NullableString
                { Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged") } : null,

                Language = TypesMapper.CheckFieldExists(entity, "language") ? new NullableString
                { Data = TypesMapper.GetStringProperty(entity.language, "language") } : null
            };
        }
    }
}
