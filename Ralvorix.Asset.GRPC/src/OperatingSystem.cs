#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
using System;
using System.Diagnostics;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using Google.Protobuf.WellKnownTypes;

namespace Ralvorix.Asset.GRPC {
    public sealed class OperatingSystem : pb::IMessage<OperatingSystem>, pb::IMessage, IEquatable<OperatingSystem>, pb::IDeepCloneable<OperatingSystem>
        , pb::IBufferMessage {
        private pb::UnknownFieldSet _unknownFields;

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public static pb::MessageParser<OperatingSystem> Parser {
            get {
                return _parser;
            }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public static pbr::MessageDescriptor Descriptor {
            get {
                return AssetReflection.Descriptor.MessageTypes[631];
            }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
            get {
                return Descriptor;
            }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public OperatingSystem() {
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public OperatingSystem(OperatingSystem other) : this() {
            operatingSystemId_ = other.operatingSystemId_ != null ? other.operatingSystemId_.Clone() : null;
            buildType_ = other.buildType_ != null ? other.buildType_.Clone() : null;
            caption_ = other.caption_ != null ? other.caption_.Clone() : null;
            codeSet_ = other.codeSet_ != null ? other.codeSet_.Clone() : null;
            countryCode_ = other.countryCode_ != null ? other.countryCode_.Clone() : null;
            currentTimezone_ = other.currentTimezone_ != null ? other.currentTimezone_.Clone() : null;
            dataExecutionPrevention32BitApplications_ = other.dataExecutionPrevention32BitApplications_ != null ? other.dataExecutionPrevention32BitApplications_.Clone() : null;
            dataExecutionPreventionAvailable_ = other.dataExecutionPreventionAvailable_ != null ? other.dataExecutionPreventionAvailable_.Clone() : null;
            dataExecutionPreventionDrivers_ = other.dataExecutionPreventionDrivers_ != null ? other.dataExecutionPreventionDrivers_.Clone() : null;
            dataExecutionPreventionSupportPolicy_ = other.dataExecutionPreventionSupportPolicy_ != null ? other.dataExecutionPreventionSupportPolicy_.Clone() : null;
            debug_ = other.debug_ != null ? other.debug_.Clone() : null;
            encryptionLevel_ = other.encryptionLevel_ != null ? other.encryptionLevel_.Clone() : null;
            foregroundApplicationBoost_ = other.foregroundApplicationBoost_ != null ? other.foregroundApplicationBoost_.Clone() : null;
            installDate_ = other.installDate_ != null ? other.installDate_.Clone() : null;
            largeSystemCache_ = other.largeSystemCache_ != null ? other.largeSystemCache_.Clone() : null;
            maxProcessMemorySize_ = other.maxProcessMemorySize_ != null ? other.maxProcessMemorySize_.Clone() : null;
            numberOfLicensedUsers_ = other.numberOfLicensedUsers_ != null ? other.numberOfLicensedUsers_.Clone() : null;
            organization_ = other.organization_ != null ? other.organization_.Clone() : null;
            osLanguage_ = other.osLanguage_ != null ? other.osLanguage_.Clone() : null;
            osProductSuite_ = other.osProductSuite_ != null ? other.osProductSuite_.Clone() : null;
            osType_ = other.osType_ != null ? other.osType_.Clone() : null;
            otherTypeDescription_ = other.otherTypeDescription_ != null ? other.otherTypeDescription_.Clone() : null;
            plusProductId_ = other.plusProductId_ != null ? other.plusProductId_.Clone() : null;
            plusVersionNumber_ = other.plusVersionNumber_ != null ? other.plusVersionNumber_.Clone() : null;
            productType_ = other.productType_ != null ? other.productType_.Clone() : null;
            registeredUser_ = other.registeredUser_ != null ? other.registeredUser_.Clone() : null;
            serialNumber_ = other.serialNumber_ != null ? other.serialNumber_.Clone() : null;
            servicePackMajorVersion_ = other.servicePackMajorVersion_ != null ? other.servicePackMajorVersion_.Clone() : null;
            servicePackMinorVersion_ = other.servicePackMinorVersion_ != null ? other.servicePackMinorVersion_.Clone() : null;
            sizeStoredInPagingFiles_ = other.sizeStoredInPagingFiles_ != null ? other.sizeStoredInPagingFiles_.Clone() : null;
            suiteMask_ = other.suiteMask_ != null ? other.suiteMask_.Clone() : null;
            systemDevice_ = other.systemDevice_ != null ? other.systemDevice_.Clone() : null;
            systemDrive_ = other.systemDrive_ != null ? other.systemDrive_.Clone() : null;
            totalVirtualMemorySize_ = other.totalVirtualMemorySize_ != null ? other.totalVirtualMemorySize_.Clone() : null;
            totalVisibleMemorySize_ = other.totalVisibleMemorySize_ != null ? other.totalVisibleMemorySize_.Clone() : null;
            version_ = other.version_ != null ? other.version_.Clone() : null;
            windowsDirectory_ = other.windowsDirectory_ != null ? other.windowsDirectory_.Clone() : null;
            lastChanged_ = other.lastChanged_ != null ? other.lastChanged_.Clone() : null;
            language_ = other.language_ != null ? other.language_.Clone() : null;
            _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public OperatingSystem Clone() {
            return new OperatingSystem(this);
        }

        /// <summary>Field number for the "OperatingSystemId" field.</summary>
        public const int OperatingSystemIdFieldNumber = 1;
        private Ralvorix.Stream.GRPC.NullableString operatingSystemId_;
        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public Ralvorix.Stream.GRPC.NullableString OperatingSystemId {
            get { return operatingSystemId_; }
            set {
                operatingSystemId_ = value;
            }
        }

        /// <summary>Field number for the "BuildType" field.</summary>
        public const int BuildTypeFieldNumber = 2;
        private Ralvorix.Stream.GRPC.NullableString buildType_;
        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public Ralvorix.Stream.GRPC.NullableString BuildType {
            get { return buildType_; }
            set {
                buildType_ = value;
            }
        }

        /// <summary>Field number for the "Caption" field.</summary>
        public const int CaptionFieldNumber = 3;
        private Ralvorix.Stream.GRPC.NullableString caption_;
        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public Ralvorix.Stream.GRPC.NullableString Caption {
            get { return caption_; }
            set {
                caption_ = value;
            }
        }

        /// <summary>Field number for the "CodeSet" field.</summary>
        public const int CodeSetFieldNumber = 4;
        private Ralvorix.Stream.GRPC.NullableString codeSet_;
        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public Ralvorix.Stream.GRPC.NullableString CodeSet {
            get { return codeSet_; }
            set {
                codeSet_ = value;
            }
        }

        /// <summary>Field number for the "CountryCode" field.</summary>
        public const int CountryCodeFieldNumber = 5;
        private Ralvorix.Stream.GRPC.NullableString countryCode_;
        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public Ralvorix.Stream.GRPC.NullableString CountryCode {
            get { return countryCode_; }
            set {
                countryCode_ = value;
            }
        }

        /// <summary>Field number for the "CurrentTimezone" field.</summary>
        public const int CurrentTimezoneFieldNumber = 6;
        private NullableFloat currentTimezone_;
        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public NullableFloat CurrentTimezone {
            get { return currentTimezone_; }
            set {
                currentTimezone_ = value;
            }
        }

        /// <summary>Field number for the "DataExecutionPrevention_32BitApplications" field.</summary>
        public const int DataExecutionPrevention32BitApplicationsFieldNumber = 7;
        private NullableBool dataExecutionPrevention32BitApplications_;
        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public NullableBool DataExecutionPrevention32BitApplications {
            get { return dataExecutionPrevention32BitApplications_; }
            set {
                dataExecutionPrevention32BitApplications_ = value;
            }
        }

        /// <summary>Field number for the "DataExecutionPreventionAvailable" field.</summary>
        public const int DataExecutionPreventionAvailableFieldNumber = 8;
        private NullableBool dataExecutionPreventionAvailable_;
        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public NullableBool DataExecutionPreventionAvailable {
            get { return dataExecutionPreventionAvailable_; }
            set {
                dataExecutionPreventionAvailable_ = value;
            }
        }

        /// <summary>Field number for the "DataExecutionPreventionDrivers" field.</summary>
        public const int DataExecutionPreventionDriversFieldNumber = 9;
        private NullableBool dataExecutionPreventionDrivers_;
        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public NullableBool DataExecutionPreventionDrivers {
            get { return dataExecutionPreventionDrivers_; }
            set {
                dataExecutionPreventionDrivers_ = value;
            }
        }

        /// <summary>Field number for the "DataExecutionPreventionSupportPolicy" field.</summary>
        public const int DataExecutionPreventionSupportPolicyFieldNumber = 10;
        private NullableFloat dataExecutionPreventionSupportPolicy_;
        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public NullableFloat DataExecutionPreventionSupportPolicy {
            get { return dataExecutionPreventionSupportPolicy_; }
            set {
                dataExecutionPreventionSupportPolicy_ = value;
            }
        }

        /// <summary>Field number for the "Debug" field.</summary>
        public const int DebugFieldNumber = 11;
        private NullableBool debug_;
        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public NullableBool Debug {
            get { return debug_; }
            set {
                debug_ = value;
            }
        }

        /// <summary>Field number for the "EncryptionLevel" field.</summary>
        public const int EncryptionLevelFieldNumber = 12;
        private NullableFloat encryptionLevel_;
        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public NullableFloat EncryptionLevel {
            get { return encryptionLevel_; }
            set {
                encryptionLevel_ = value;
            }
        }

        /// <summary>Field number for the "ForegroundApplicationBoost" field.</summary>
        public const int ForegroundApplicationBoostFieldNumber = 13;
        private NullableInt64 foregroundApplicationBoost_;
        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public NullableInt64 ForegroundApplicationBoost {
            get { return foregroundApplicationBoost_; }
            set {
                foregroundApplicationBoost_ = value;
            }
        }

        /// <summary>Field number for the "InstallDate" field.</summary>
        public const int InstallDateFieldNumber = 14;
        private Ralvorix.Stream.GRPC.NullableString installDate_;
        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public Ralvorix.Stream.GRPC.NullableString InstallDate {
            get { return installDate_; }
            set {
                installDate_ = value;
            }
        }

        /// <summary>Field number for the "LargeSystemCache" field.</summary>
        public const int LargeSystemCacheFieldNumber = 15;
        private NullableBool largeSystemCache_;
        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public NullableBool LargeSystemCache {
            get { return largeSystemCache_; }
            set {
                largeSystemCache_ = value;
            }
        }

        /// <summary>Field number for the "MaxProcessMemorySize" field.</summary>
        public const int MaxProcessMemorySizeFieldNumber = 16;
        private NullableFloat maxProcessMemorySize_;
        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public NullableFloat MaxProcessMemorySize {
            get { return maxProcessMemorySize_; }
            set {
                maxProcessMemorySize_ = value;
            }
        }

        /// <summary>Field number for the "NumberOfLicensedUsers" field.</summary>
        public const int NumberOfLicensedUsersFieldNumber = 17;
        private NullableFloat numberOfLicensedUsers_;
        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public NullableFloat NumberOfLicensedUsers {
            get { return numberOfLicensedUsers_; }
            set {
                numberOfLicensedUsers_ = value;
            }
        }

        /// <summary>Field number for the "Organization" field.</summary>
        public const int OrganizationFieldNumber = 18;
        private Ralvorix.Stream.GRPC.NullableString organization_;
        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public Ralvorix.Stream.GRPC.NullableString Organization {
            get { return organization_; }
            set {
                organization_ = value;
            }
        }

        /// <summary>Field number for the "OsLanguage" field.</summary>
        public const int OsLanguageFieldNumber = 19;
        private NullableFloat osLanguage_;
        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public NullableFloat OsLanguage {
            get { return osLanguage_; }
            set {
                osLanguage_ = value;
            }
        }

        /// <summary>Field number for the "OsProductSuite" field.</summary>
        public const int OsProductSuiteFieldNumber = 20;
        private NullableFloat osProductSuite_;
        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public NullableFloat OsProductSuite {
            get { return osProductSuite_; }
            set {
                osProductSuite_ = value;
            }
        }

        /// <summary>Field number for the "OsType" field.</summary>
        public const int OsTypeFieldNumber = 21;
        private NullableFloat osType_;
        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public NullableFloat OsType {
            get { return osType_; }
            set {
                osType_ = value;
            }
        }

        /// <summary>Field number for the "OtherTypeDescription" field.</summary>
        public const int OtherTypeDescriptionFieldNumber = 22;
        private Ralvorix.Stream.GRPC.NullableString otherTypeDescription_;
        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public Ralvorix.Stream.GRPC.NullableString OtherTypeDescription {
            get { return otherTypeDescription_; }
            set {
                otherTypeDescription_ = value;
            }
        }

        /// <summary>Field number for the "PlusProductID" field.</summary>
        public const int PlusProductIdFieldNumber = 23;
        private Ralvorix.Stream.GRPC.NullableString plusProductId_;
        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public Ralvorix.Stream.GRPC.NullableString PlusProductId {
            get { return plusProductId_; }
            set {
                plusProductId_ = value;
            }
        }

        /// <summary>Field number for the "PlusVersionNumber" field.</summary>
        public const int PlusVersionNumberFieldNumber = 24;
        private Ralvorix.Stream.GRPC.NullableString plusVersionNumber_;
        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public Ralvorix.Stream.GRPC.NullableString PlusVersionNumber {
            get { return plusVersionNumber_; }
            set {
                plusVersionNumber_ = value;
            }
        }

        /// <summary>Field number for the "ProductType" field.</summary>
        public const int ProductTypeFieldNumber = 25;
        private NullableFloat productType_;
        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public NullableFloat ProductType {
            get { return productType_; }
            set {
                productType_ = value;
            }
        }

        /// <summary>Field number for the "RegisteredUser" field.</summary>
        public const int RegisteredUserFieldNumber = 26;
        private Ralvorix.Stream.GRPC.NullableString registeredUser_;
        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public Ralvorix.Stream.GRPC.NullableString RegisteredUser {
            get { return registeredUser_; }
            set {
                registeredUser_ = value;
            }
        }

        /// <summary>Field number for the "SerialNumber" field.</summary>
        public const int SerialNumberFieldNumber = 27;
        private Ralvorix.Stream.GRPC.NullableString serialNumber_;
        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public Ralvorix.Stream.GRPC.NullableString SerialNumber {
            get { return serialNumber_; }
            set {
                serialNumber_ = value;
            }
        }

        /// <summary>Field number for the "ServicePackMajorVersion" field.</summary>
        public const int ServicePackMajorVersionFieldNumber = 28;
        private NullableFloat servicePackMajorVersion_;
        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public NullableFloat ServicePackMajorVersion {
            get { return servicePackMajorVersion_; }
            set {
                servicePackMajorVersion_ = value;
            }
        }

        /// <summary>Field number for the "ServicePackMinorVersion" field.</summary>
        public const int ServicePackMinorVersionFieldNumber = 29;
        private NullableFloat servicePackMinorVersion_;
        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public NullableFloat ServicePackMinorVersion {
            get { return servicePackMinorVersion_; }
            set {
                servicePackMinorVersion_ = value;
            }
        }

        /// <summary>Field number for the "SizeStoredInPagingFiles" field.</summary>
        public const int SizeStoredInPagingFilesFieldNumber = 30;
        private NullableFloat sizeStoredInPagingFiles_;
        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public NullableFloat SizeStoredInPagingFiles {
            get { return sizeStoredInPagingFiles_; }
            set {
                sizeStoredInPagingFiles_ = value;
            }
        }

        /// <summary>Field number for the "SuiteMask" field.</summary>
        public const int SuiteMaskFieldNumber = 31;
        private NullableFloat suiteMask_;
        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public NullableFloat SuiteMask {
            get { return suiteMask_; }
            set {
                suiteMask_ = value;
            }
        }

        /// <summary>Field number for the "SystemDevice" field.</summary>
        public const int SystemDeviceFieldNumber = 32;
        private Ralvorix.Stream.GRPC.NullableString systemDevice_;
        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public Ralvorix.Stream.GRPC.NullableString SystemDevice {
            get { return systemDevice_; }
            set {
                systemDevice_ = value;
            }
        }

        /// <summary>Field number for the "SystemDrive" field.</summary>
        public const int SystemDriveFieldNumber = 33;
        private Ralvorix.Stream.GRPC.NullableString systemDrive_;
        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public Ralvorix.Stream.GRPC.NullableString SystemDrive {
            get { return systemDrive_; }
            set {
                systemDrive_ = value;
            }
        }

        /// <summary>Field number for the "TotalVirtualMemorySize" field.</summary>
        public const int TotalVirtualMemorySizeFieldNumber = 34;
        private NullableFloat totalVirtualMemorySize_;
        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public NullableFloat TotalVirtualMemorySize {
            get { return totalVirtualMemorySize_; }
            set {
                totalVirtualMemorySize_ = value;
            }
        }

        /// <summary>Field number for the "TotalVisibleMemorySize" field.</summary>
        public const int TotalVisibleMemorySizeFieldNumber = 35;
        private NullableFloat totalVisibleMemorySize_;
        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public NullableFloat TotalVisibleMemorySize {
            get { return totalVisibleMemorySize_; }
            set {
                totalVisibleMemorySize_ = value;
            }
        }

        /// <summary>Field number for the "Version" field.</summary>
        public const int VersionFieldNumber = 36;
        private Ralvorix.Stream.GRPC.NullableString version_;
        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public Ralvorix.Stream.GRPC.NullableString Version {
            get { return version_; }
            set {
                version_ = value;
            }
        }

        /// <summary>Field number for the "WindowsDirectory" field.</summary>
        public const int WindowsDirectoryFieldNumber = 37;
        private Ralvorix.Stream.GRPC.NullableString windowsDirectory_;
        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public Ralvorix.Stream.GRPC.NullableString WindowsDirectory {
            get { return windowsDirectory_; }
            set {
                windowsDirectory_ = value;
            }
        }

        /// <summary>Field number for the "LastChanged" field.</summary>
        public const int LastChangedFieldNumber = 38;
        private Ralvorix.Stream.GRPC.NullableString lastChanged_;
        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public Ralvorix.Stream.GRPC.NullableString LastChanged {
            get { return lastChanged_; }
            set {
                lastChanged_ = value;
            }
        }

        /// <summary>Field number for the "Language" field.</summary>
        public const int LanguageFieldNumber = 39;
        private Ralvorix.Stream.GRPC.NullableString language_;
        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public Ralvorix.Stream.GRPC.NullableString Language {
            get { return language_; }
            set {
                language_ = value;
            }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public override bool Equals(object other) {
            return Equals(other as OperatingSystem);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public bool Equals(OperatingSystem other) {
            if (ReferenceEquals(other, null)) {
                return false;
            }
            if (ReferenceEquals(other, this)) {
                return true;
            }
            if (!object.Equals(OperatingSystemId, other.OperatingSystemId)) return false;
            if (!object.Equals(BuildType, other.BuildType)) return false;
            if (!object.Equals(Caption, other.Caption)) return false;
            if (!object.Equals(CodeSet, other.CodeSet)) return false;
            if (!object.Equals(CountryCode, other.CountryCode)) return false;
            if (!object.Equals(CurrentTimezone, other.CurrentTimezone)) return false;
            if (!object.Equals(DataExecutionPrevention32BitApplications, other.DataExecutionPrevention32BitApplications)) return false;
            if (!object.Equals(DataExecutionPreventionAvailable, other.DataExecutionPreventionAvailable)) return false;
            if (!object.Equals(DataExecutionPreventionDrivers, other.DataExecutionPreventionDrivers)) return false;
            if (!object.Equals(DataExecutionPreventionSupportPolicy, other.DataExecutionPreventionSupportPolicy)) return false;
            if (!object.Equals(Debug, other.Debug)) return false;
            if (!object.Equals(EncryptionLevel, other.EncryptionLevel)) return false;
            if (!object.Equals(ForegroundApplicationBoost, other.ForegroundApplicationBoost)) return false;
            if (!object.Equals(InstallDate, other.InstallDate)) return false;
            if (!object.Equals(LargeSystemCache, other.LargeSystemCache)) return false;
            if (!object.Equals(MaxProcessMemorySize, other.MaxProcessMemorySize)) return false;
            if (!object.Equals(NumberOfLicensedUsers, other.NumberOfLicensedUsers)) return false;
            if (!object.Equals(Organization, other.Organization)) return false;
            if (!object.Equals(OsLanguage, other.OsLanguage)) return false;
            if (!object.Equals(OsProductSuite, other.OsProductSuite)) return false;
            if (!object.Equals(OsType, other.OsType)) return false;
            if (!object.Equals(OtherTypeDescription, other.OtherTypeDescription)) return false;
            if (!object.Equals(PlusProductId, other.PlusProductId)) return false;
            if (!object.Equals(PlusVersionNumber, other.PlusVersionNumber)) return false;
            if (!object.Equals(ProductType, other.ProductType)) return false;
            if (!object.Equals(RegisteredUser, other.RegisteredUser)) return false;
            if (!object.Equals(SerialNumber, other.SerialNumber)) return false;
            if (!object.Equals(ServicePackMajorVersion, other.ServicePackMajorVersion)) return false;
            if (!object.Equals(ServicePackMinorVersion, other.ServicePackMinorVersion)) return false;
            if (!object.Equals(SizeStoredInPagingFiles, other.SizeStoredInPagingFiles)) return false;
            if (!object.Equals(SuiteMask, other.SuiteMask)) return false;
            if (!object.Equals(SystemDevice, other.SystemDevice)) return false;
            if (!object.Equals(SystemDrive, other.SystemDrive)) return false;
            if (!object.Equals(TotalVirtualMemorySize, other.TotalVirtualMemorySize)) return false;
            if (!object.Equals(TotalVisibleMemorySize, other.TotalVisibleMemorySize)) return false;
            if (!object.Equals(Version, other.Version)) return false;
            if (!object.Equals(WindowsDirectory, other.WindowsDirectory)) return false;
            if (!object.Equals(LastChanged, other.LastChanged)) return false;
            if (!object.Equals(Language, other.Language)) return false;
            return Equals(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public override int GetHashCode() {
            int hash = 1;
            if (operatingSystemId_ != null) hash ^= OperatingSystemId.GetHashCode();
            if (buildType_ != null) hash ^= BuildType.GetHashCode();
            if (caption_ != null) hash ^= Caption.GetHashCode();
            if (codeSet_ != null) hash ^= CodeSet.GetHashCode();
            if (countryCode_ != null) hash ^= CountryCode.GetHashCode();
            if (currentTimezone_ != null) hash ^= CurrentTimezone.GetHashCode();
            if (dataExecutionPrevention32BitApplications_ != null) hash ^= DataExecutionPrevention32BitApplications.GetHashCode();
            if (dataExecutionPreventionAvailable_ != null) hash ^= DataExecutionPreventionAvailable.GetHashCode();
            if (dataExecutionPreventionDrivers_ != null) hash ^= DataExecutionPreventionDrivers.GetHashCode();
            if (dataExecutionPreventionSupportPolicy_ != null) hash ^= DataExecutionPreventionSupportPolicy.GetHashCode();
            if (debug_ != null) hash ^= Debug.GetHashCode();
            if (encryptionLevel_ != null) hash ^= EncryptionLevel.GetHashCode();
            if (foregroundApplicationBoost_ != null) hash ^= ForegroundApplicationBoost.GetHashCode();
            if (installDate_ != null) hash ^= InstallDate.GetHashCode();
            if (largeSystemCache_ != null) hash ^= LargeSystemCache.GetHashCode();
            if (maxProcessMemorySize_ != null) hash ^= MaxProcessMemorySize.GetHashCode();
            if (numberOfLicensedUsers_ != null) hash ^= NumberOfLicensedUsers.GetHashCode();
            if (organization_ != null) hash ^= Organization.GetHashCode();
            if (osLanguage_ != null) hash ^= OsLanguage.GetHashCode();
            if (osProductSuite_ != null) hash ^= OsProductSuite.GetHashCode();
            if (osType_ != null) hash ^= OsType.GetHashCode();
            if (otherTypeDescription_ != null) hash ^= OtherTypeDescription.GetHashCode();
            if (plusProductId_ != null) hash ^= PlusProductId.GetHashCode();
            if (plusVersionNumber_ != null) hash ^= PlusVersionNumber.GetHashCode();
            if (productType_ != null) hash ^= ProductType.GetHashCode();
            if (registeredUser_ != null) hash ^= RegisteredUser.GetHashCode();
            if (serialNumber_ != null) hash ^= SerialNumber.GetHashCode();
            if (servicePackMajorVersion_ != null) hash ^= ServicePackMajorVersion.GetHashCode();
            if (servicePackMinorVersion_ != null) hash ^= ServicePackMinorVersion.GetHashCode();
            if (sizeStoredInPagingFiles_ != null) hash ^= SizeStoredInPagingFiles.GetHashCode();
            if (suiteMask_ != null) hash ^= SuiteMask.GetHashCode();
            if (systemDevice_ != null) hash ^= SystemDevice.GetHashCode();
            if (systemDrive_ != null) hash ^= SystemDrive.GetHashCode();
            if (totalVirtualMemorySize_ != null) hash ^= TotalVirtualMemorySize.GetHashCode();
            if (totalVisibleMemorySize_ != null) hash ^= TotalVisibleMemorySize.GetHashCode();
            if (version_ != null) hash ^= Version.GetHashCode();
            if (windowsDirectory_ != null) hash ^= WindowsDirectory.GetHashCode();
            if (lastChanged_ != null) hash ^= LastChanged.GetHashCode();
            if (language_ != null) hash ^= Language.GetHashCode();
            if (_unknownFields != null) {
                hash ^= _unknownFields.GetHashCode();
            }
            return hash;
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public override string ToString() {
            return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public void WriteTo(pb::CodedOutputStream output) {
            output.WriteRawMessage(this);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
            if (operatingSystemId_ != null) {
                output.WriteRawTag(10);
                output.WriteMessage(OperatingSystemId);
            }
            if (buildType_ != null) {
                output.WriteRawTag(18);
                output.WriteMessage(BuildType);
            }
            if (caption_ != null) {
                output.WriteRawTag(26);
                output.WriteMessage(Caption);
            }
            if (codeSet_ != null) {
                output.WriteRawTag(34);
                output.WriteMessage(CodeSet);
            }
            if (countryCode_ != null) {
                output.WriteRawTag(42);
                output.WriteMessage(CountryCode);
            }
            if (currentTimezone_ != null) {
                output.WriteRawTag(50);
                output.WriteMessage(CurrentTimezone);
            }
            if (dataExecutionPrevention32BitApplications_ != null) {
                output.WriteRawTag(58);
                output.WriteMessage(DataExecutionPrevention32BitApplications);
            }
            if (dataExecutionPreventionAvailable_ != null) {
                output.WriteRawTag(66);
                output.WriteMessage(DataExecutionPreventionAvailable);
            }
            if (dataExecutionPreventionDrivers_ != null) {
                output.WriteRawTag(74);
                output.WriteMessage(DataExecutionPreventionDrivers);
            }
            if (dataExecutionPreventionSupportPolicy_ != null) {
                output.WriteRawTag(82);
                output.WriteMessage(DataExecutionPreventionSupportPolicy);
            }
            if (debug_ != null) {
                output.WriteRawTag(90);
                output.WriteMessage(Debug);
            }
            if (encryptionLevel_ != null) {
                output.WriteRawTag(98);
                output.WriteMessage(EncryptionLevel);
            }
            if (foregroundApplicationBoost_ != null) {
                output.WriteRawTag(106);
                output.WriteMessage(ForegroundApplicationBoost);
            }
            if (installDate_ != null) {
                output.WriteRawTag(114);
                output.WriteMessage(InstallDate);
            }
            if (largeSystemCache_ != null) {
                output.WriteRawTag(122);
                output.WriteMessage(LargeSystemCache);
            }
            if (maxProcessMemorySize_ != null) {
                output.WriteRawTag(130, 1);
                output.WriteMessage(MaxProcessMemorySize);
            }
            if (numberOfLicensedUsers_ != null) {
                output.WriteRawTag(138, 1);
                output.WriteMessage(NumberOfLicensedUsers);
            }
            if (organization_ != null) {
                output.WriteRawTag(146, 1);
                output.WriteMessage(Organization);
            }
            if (osLanguage_ != null) {
                output.WriteRawTag(154, 1);
                output.WriteMessage(OsLanguage);
            }
            if (osProductSuite_ != null) {
                output.WriteRawTag(162, 1);
                output.WriteMessage(OsProductSuite);
            }
            if (osType_ != null) {
                output.WriteRawTag(170, 1);
                output.WriteMessage(OsType);
            }
            if (otherTypeDescription_ != null) {
                output.WriteRawTag(178, 1);
                output.WriteMessage(OtherTypeDescription);
            }
            if (plusProductId_ != null) {
                output.WriteRawTag(186, 1);
                output.WriteMessage(PlusProductId);
            }
            if (plusVersionNumber_ != null) {
                output.WriteRawTag(194, 1);
                output.WriteMessage(PlusVersionNumber);
            }
            if (productType_ != null) {
                output.WriteRawTag(202, 1);
                output.WriteMessage(ProductType);
            }
            if (registeredUser_ != null) {
                output.WriteRawTag(210, 1);
                output.WriteMessage(RegisteredUser);
            }
            if (serialNumber_ != null) {
                output.WriteRawTag(218, 1);
                output.WriteMessage(SerialNumber);
            }
            if (servicePackMajorVersion_ != null) {
                output.WriteRawTag(226, 1);
                output.WriteMessage(ServicePackMajorVersion);
            }
            if (servicePackMinorVersion_ != null) {
                output.WriteRawTag(234, 1);
                output.WriteMessage(ServicePackMinorVersion);
            }
            if (sizeStoredInPagingFiles_ != null) {
                output.WriteRawTag(242, 1);
                output.WriteMessage(SizeStoredInPagingFiles);
            }
            if (suiteMask_ != null) {
                output.WriteRawTag(250, 1);
                output.WriteMessage(SuiteMask);
            }
            if (systemDevice_ != null) {
                output.WriteRawTag(130, 2);
                output.WriteMessage(SystemDevice);
            }
            if (systemDrive_ != null) {
                output.WriteRawTag(138, 2);
                output.WriteMessage(SystemDrive);
            }
            if (totalVirtualMemorySize_ != null) {
                output.WriteRawTag(146, 2);
                output.WriteMessage(TotalVirtualMemorySize);
            }
            if (totalVisibleMemorySize_ != null) {
                output.WriteRawTag(154, 2);
                output.WriteMessage(TotalVisibleMemorySize);
            }
            if (version_ != null) {
                output.WriteRawTag(162, 2);
                output.WriteMessage(Version);
            }
            if (windowsDirectory_ != null) {
                output.WriteRawTag(170, 2);
                output.WriteMessage(WindowsDirectory);
            }
            if (lastChanged_ != null) {
                output.WriteRawTag(178, 2);
                output.WriteMessage(LastChanged);
            }
            if (language_ != null) {
                output.WriteRawTag(186, 2);
                output.WriteMessage(Language);
            }
            if (_unknownFields != null) {
                _unknownFields.WriteTo(ref output);
            }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public int CalculateSize() {
            int size = 0;
            if (operatingSystemId_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(OperatingSystemId);
            }
            if (buildType_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(BuildType);
            }
            if (caption_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(Caption);
            }
            if (codeSet_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(CodeSet);
            }
            if (countryCode_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(CountryCode);
            }
            if (currentTimezone_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(CurrentTimezone);
            }
            if (dataExecutionPrevention32BitApplications_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(DataExecutionPrevention32BitApplications);
            }
            if (dataExecutionPreventionAvailable_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(DataExecutionPreventionAvailable);
            }
            if (dataExecutionPreventionDrivers_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(DataExecutionPreventionDrivers);
            }
            if (dataExecutionPreventionSupportPolicy_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(DataExecutionPreventionSupportPolicy);
            }
            if (debug_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(Debug);
            }
            if (encryptionLevel_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(EncryptionLevel);
            }
            if (foregroundApplicationBoost_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(ForegroundApplicationBoost);
            }
            if (installDate_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(InstallDate);
            }
            if (largeSystemCache_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(LargeSystemCache);
            }
            if (maxProcessMemorySize_ != null) {
                size += 2 + pb::CodedOutputStream.ComputeMessageSize(MaxProcessMemorySize);
            }
            if (numberOfLicensedUsers_ != null) {
                size += 2 + pb::CodedOutputStream.ComputeMessageSize(NumberOfLicensedUsers);
            }
            if (organization_ != null) {
                size += 2 + pb::CodedOutputStream.ComputeMessageSize(Organization);
            }
            if (osLanguage_ != null) {
                size += 2 + pb::CodedOutputStream.ComputeMessageSize(OsLanguage);
            }
            if (osProductSuite_ != null) {
                size += 2 + pb::CodedOutputStream.ComputeMessageSize(OsProductSuite);
            }
            if (osType_ != null) {
                size += 2 + pb::CodedOutputStream.ComputeMessageSize(OsType);
            }
            if (otherTypeDescription_ != null) {
                size += 2 + pb::CodedOutputStream.ComputeMessageSize(OtherTypeDescription);
            }
            if (plusProductId_ != null) {
                size += 2 + pb::CodedOutputStream.ComputeMessageSize(PlusProductId);
            }
            if (plusVersionNumber_ != null) {
                size += 2 + pb::CodedOutputStream.ComputeMessageSize(PlusVersionNumber);
            }
            if (productType_ != null) {
                size += 2 + pb::CodedOutputStream.ComputeMessageSize(ProductType);
            }
            if (registeredUser_ != null) {
                size += 2 + pb::CodedOutputStream.ComputeMessageSize(RegisteredUser);
            }
            if (serialNumber_ != null) {
                size += 2 + pb::CodedOutputStream.ComputeMessageSize(SerialNumber);
            }
            if (servicePackMajorVersion_ != null) {
                size += 2 + pb::CodedOutputStream.ComputeMessageSize(ServicePackMajorVersion);
            }
            if (servicePackMinorVersion_ != null) {
                size += 2 + pb::CodedOutputStream.ComputeMessageSize(ServicePackMinorVersion);
            }
            if (sizeStoredInPagingFiles_ != null) {
                size += 2 + pb::CodedOutputStream.ComputeMessageSize(SizeStoredInPagingFiles);
            }
            if (suiteMask_ != null) {
                size += 2 + pb::CodedOutputStream.ComputeMessageSize(SuiteMask);
            }
            if (systemDevice_ != null) {
                size += 2 + pb::CodedOutputStream.ComputeMessageSize(SystemDevice);
            }
            if (systemDrive_ != null) {
                size += 2 + pb::CodedOutputStream.ComputeMessageSize(SystemDrive);
            }
            if (totalVirtualMemorySize_ != null) {
                size += 2 + pb::CodedOutputStream.ComputeMessageSize(TotalVirtualMemorySize);
            }
            if (totalVisibleMemorySize_ != null) {
                size += 2 + pb::CodedOutputStream.ComputeMessageSize(TotalVisibleMemorySize);
            }
            if (version_ != null) {
                size += 2 + pb::CodedOutputStream.ComputeMessageSize(Version);
            }
            if (windowsDirectory_ != null) {
                size += 2 + pb::CodedOutputStream.ComputeMessageSize(WindowsDirectory);
            }
            if (lastChanged_ != null) {
                size += 2 + pb::CodedOutputStream.ComputeMessageSize(LastChanged);
            }
            if (language_ != null) {
                size += 2 + pb::CodedOutputStream.ComputeMessageSize(Language);
            }
            if (_unknownFields != null) {
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public void MergeFrom(OperatingSystem other) {
            if (other == null) {
                return;
            }
            if (other.operatingSystemId_ != null) {
                if (operatingSystemId_ == null) {
                    OperatingSystemId = new Ralvorix.Stream.GRPC.NullableString();
                }
                OperatingSystemId.MergeFrom(other.OperatingSystemId);
            }
            if (other.buildType_ != null) {
                if (buildType_ == null) {
                    BuildType = new Ralvorix.Stream.GRPC.NullableString();
                }
                BuildType.MergeFrom(other.BuildType);
            }
            if (other.caption_ != null) {
                if (caption_ == null) {
                    Caption = new Ralvorix.Stream.GRPC.NullableString();
                }
                Caption.MergeFrom(other.Caption);
            }
            if (other.codeSet_ != null) {
                if (codeSet_ == null) {
                    CodeSet = new Ralvorix.Stream.GRPC.NullableString();
                }
                CodeSet.MergeFrom(other.CodeSet);
            }
            if (other.countryCode_ != null) {
                if (countryCode_ == null) {
                    CountryCode = new Ralvorix.Stream.GRPC.NullableString();
                }
                CountryCode.MergeFrom(other.CountryCode);
            }
            if (other.currentTimezone_ != null) {
                if (currentTimezone_ == null) {
                    CurrentTimezone = new NullableFloat();
                }
                CurrentTimezone.MergeFrom(other.CurrentTimezone);
            }
            if (other.dataExecutionPrevention32BitApplications_ != null) {
                if (dataExecutionPrevention32BitApplications_ == null) {
                    DataExecutionPrevention32BitApplications = new NullableBool();
                }
                DataExecutionPrevention32BitApplications.MergeFrom(other.DataExecutionPrevention32BitApplications);
            }
            if (other.dataExecutionPreventionAvailable_ != null) {
                if (dataExecutionPreventionAvailable_ == null) {
                    DataExecutionPreventionAvailable = new NullableBool();
                }
                DataExecutionPreventionAvailable.MergeFrom(other.DataExecutionPreventionAvailable);
            }
            if (other.dataExecutionPreventionDrivers_ != null) {
                if (dataExecutionPreventionDrivers_ == null) {
                    DataExecutionPreventionDrivers = new NullableBool();
                }
                DataExecutionPreventionDrivers.MergeFrom(other.DataExecutionPreventionDrivers);
            }
            if (other.dataExecutionPreventionSupportPolicy_ != null) {
                if (dataExecutionPreventionSupportPolicy_ == null) {
                    DataExecutionPreventionSupportPolicy = new NullableFloat();
                }
                DataExecutionPreventionSupportPolicy.MergeFrom(other.DataExecutionPreventionSupportPolicy);
            }
            if (other.debug_ != null) {
                if (debug_ == null) {
                    Debug = new NullableBool();
                }
                Debug.MergeFrom(other.Debug);
            }
            if (other.encryptionLevel_ != null) {
                if (encryptionLevel_ == null) {
                    EncryptionLevel = new NullableFloat();
                }
                EncryptionLevel.MergeFrom(other.EncryptionLevel);
            }
            if (other.foregroundApplicationBoost_ != null) {
                if (foregroundApplicationBoost_ == null) {
                    ForegroundApplicationBoost = new NullableInt64();
                }
                ForegroundApplicationBoost.MergeFrom(other.ForegroundApplicationBoost);
            }
            if (other.installDate_ != null) {
                if (installDate_ == null) {
                    InstallDate = new Ralvorix.Stream.GRPC.NullableString();
                }
                InstallDate.MergeFrom(other.InstallDate);
            }
            if (other.largeSystemCache_ != null) {
                if (largeSystemCache_ == null) {
                    LargeSystemCache = new NullableBool();
                }
                LargeSystemCache.MergeFrom(other.LargeSystemCache);
            }
            if (other.maxProcessMemorySize_ != null) {
                if (maxProcessMemorySize_ == null) {
                    MaxProcessMemorySize = new NullableFloat();
                }
                MaxProcessMemorySize.MergeFrom(other.MaxProcessMemorySize);
            }
            if (other.numberOfLicensedUsers_ != null) {
                if (numberOfLicensedUsers_ == null) {
                    NumberOfLicensedUsers = new NullableFloat();
                }
                NumberOfLicensedUsers.MergeFrom(other.NumberOfLicensedUsers);
            }
            if (other.organization_ != null) {
                if (organization_ == null) {
                    Organization = new Ralvorix.Stream.GRPC.NullableString();
                }
                Organization.MergeFrom(other.Organization);
            }
            if (other.osLanguage_ != null) {
                if (osLanguage_ == null) {
                    OsLanguage = new NullableFloat();
                }
                OsLanguage.MergeFrom(other.OsLanguage);
            }
            if (other.osProductSuite_ != null) {
                if (osProductSuite_ == null) {
                    OsProductSuite = new NullableFloat();
                }
                OsProductSuite.MergeFrom(other.OsProductSuite);
            }
            if (other.osType_ != null) {
                if (osType_ == null) {
                    OsType = new NullableFloat();
                }
                OsType.MergeFrom(other.OsType);
            }
            if (other.otherTypeDescription_ != null) {
                if (otherTypeDescription_ == null) {
                    OtherTypeDescription = new Ralvorix.Stream.GRPC.NullableString();
                }
                OtherTypeDescription.MergeFrom(other.OtherTypeDescription);
            }
            if (other.plusProductId_ != null) {
                if (plusProductId_ == null) {
                    PlusProductId = new Ralvorix.Stream.GRPC.NullableString();
                }
                PlusProductId.MergeFrom(other.PlusProductId);
            }
            if (other.plusVersionNumber_ != null) {
                if (plusVersionNumber_ == null) {
                    PlusVersionNumber = new Ralvorix.Stream.GRPC.NullableString();
                }
                PlusVersionNumber.MergeFrom(other.PlusVersionNumber);
            }
            if (other.productType_ != null) {
                if (productType_ == null) {
                    ProductType = new NullableFloat();
                }
                ProductType.MergeFrom(other.ProductType);
            }
            if (other.registeredUser_ != null) {
                if (registeredUser_ == null) {
                    RegisteredUser = new Ralvorix.Stream.GRPC.NullableString();
                }
                RegisteredUser.MergeFrom(other.RegisteredUser);
            }
            if (other.serialNumber_ != null) {
                if (serialNumber_ == null) {
                    SerialNumber = new Ralvorix.Stream.GRPC.NullableString();
                }
                SerialNumber.MergeFrom(other.SerialNumber);
            }
            if (other.servicePackMajorVersion_ != null) {
                if (servicePackMajorVersion_ == null) {
                    ServicePackMajorVersion = new NullableFloat();
                }
                ServicePackMajorVersion.MergeFrom(other.ServicePackMajorVersion);
            }
            if (other.servicePackMinorVersion_ != null) {
                if (servicePackMinorVersion_ == null) {
                    ServicePackMinorVersion = new NullableFloat();
                }
                ServicePackMinorVersion.MergeFrom(other.ServicePackMinorVersion);
            }
            if (other.sizeStoredInPagingFiles_ != null) {
                if (sizeStoredInPagingFiles_ == null) {
                    SizeStoredInPagingFiles = new NullableFloat();
                }
                SizeStoredInPagingFiles.MergeFrom(other.SizeStoredInPagingFiles);
            }
            if (other.suiteMask_ != null) {
                if (suiteMask_ == null) {
                    SuiteMask = new NullableFloat();
                }
                SuiteMask.MergeFrom(other.SuiteMask);
            }
            if (other.systemDevice_ != null) {
                if (systemDevice_ == null) {
                    SystemDevice = new Ralvorix.Stream.GRPC.NullableString();
                }
                SystemDevice.MergeFrom(other.SystemDevice);
            }
            if (other.systemDrive_ != null) {
                if (systemDrive_ == null) {
                    SystemDrive = new Ralvorix.Stream.GRPC.NullableString();
                }
                SystemDrive.MergeFrom(other.SystemDrive);
            }
            if (other.totalVirtualMemorySize_ != null) {
                if (totalVirtualMemorySize_ == null) {
                    TotalVirtualMemorySize = new NullableFloat();
                }
                TotalVirtualMemorySize.MergeFrom(other.TotalVirtualMemorySize);
            }
            if (other.totalVisibleMemorySize_ != null) {
                if (totalVisibleMemorySize_ == null) {
                    TotalVisibleMemorySize = new NullableFloat();
                }
                TotalVisibleMemorySize.MergeFrom(other.TotalVisibleMemorySize);
            }
            if (other.version_ != null) {
                if (version_ == null) {
                    Version = new Ralvorix.Stream.GRPC.NullableString();
                }
                Version.MergeFrom(other.Version);
            }
            if (other.windowsDirectory_ != null) {
                if (windowsDirectory_ == null) {
                    WindowsDirectory = new Ralvorix.Stream.GRPC.NullableString();
                }
                WindowsDirectory.MergeFrom(other.WindowsDirectory);
            }
            if (other.lastChanged_ != null) {
                if (lastChanged_ == null) {
                    LastChanged = new Ralvorix.Stream.GRPC.NullableString();
                }
                LastChanged.MergeFrom(other.LastChanged);
            }
            if (other.language_ != null) {
                if (language_ == null) {
                    Language = new Ralvorix.Stream.GRPC.NullableString();
                }
                Language.MergeFrom(other.Language);
            }
            _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public void MergeFrom(pb::CodedInputStream input) {
            input.ReadRawMessage(this);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
            uint tag;
            while ((tag = input.ReadTag()) != 0) {
                switch (tag) {
                    default:
                        _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                        break;
                    case 10: {
                        if (operatingSystemId_ == null) {
                            OperatingSystemId = new Ralvorix.Stream.GRPC.NullableString();
                        }
                        input.ReadMessage(OperatingSystemId);
                        break;
                    }
                    case 18: {
                        if (buildType_ == null) {
                            BuildType = new Ralvorix.Stream.GRPC.NullableString();
                        }
                        input.ReadMessage(BuildType);
                        break;
                    }
                    case 26: {
                        if (caption_ == null) {
                            Caption = new Ralvorix.Stream.GRPC.NullableString();
                        }
                        input.ReadMessage(Caption);
                        break;
                    }
                    case 34: {
                        if (codeSet_ == null) {
                            CodeSet = new Ralvorix.Stream.GRPC.NullableString();
                        }
                        input.ReadMessage(CodeSet);
                        break;
                    }
                    case 42: {
                        if (countryCode_ == null) {
                            CountryCode = new Ralvorix.Stream.GRPC.NullableString();
                        }
                        input.ReadMessage(CountryCode);
                        break;
                    }
                    case 50: {
                        if (currentTimezone_ == null) {
                            CurrentTimezone = new NullableFloat();
                        }
                        input.ReadMessage(CurrentTimezone);
                        break;
                    }
                    case 58: {
                        if (dataExecutionPrevention32BitApplications_ == null) {
                            DataExecutionPrevention32BitApplications = new NullableBool();
                        }
                        input.ReadMessage(DataExecutionPrevention32BitApplications);
                        break;
                    }
                    case 66: {
                        if (dataExecutionPreventionAvailable_ == null) {
                            DataExecutionPreventionAvailable = new NullableBool();
                        }
                        input.ReadMessage(DataExecutionPreventionAvailable);
                        break;
                    }
                    case 74: {
                        if (dataExecutionPreventionDrivers_ == null) {
                            DataExecutionPreventionDrivers = new NullableBool();
                        }
                        input.ReadMessage(DataExecutionPreventionDrivers);
                        break;
                    }
                    case 82: {
                        if (dataExecutionPreventionSupportPolicy_ == null) {
                            DataExecutionPreventionSupportPolicy = new NullableFloat();
                        }
                        input.ReadMessage(DataExecutionPreventionSupportPolicy);
                        break;
                    }
                    case 90: {
                        if (debug_ == null) {
                            Debug = new NullableBool();
                        }
                        input.ReadMessage(Debug);
                        break;
                    }
                    case 98: {
                        if (encryptionLevel_ == null) {
                            EncryptionLevel = new NullableFloat();
                        }
                        input.ReadMessage(EncryptionLevel);
                        break;
                    }
                    case 106: {
                        if (foregroundApplicationBoost_ == null) {
                            ForegroundApplicationBoost = new NullableInt64();
                        }
                        input.ReadMessage(ForegroundApplicationBoost);
                        break;
                    }
                    case 114: {
                        if (installDate_ == null) {
                            InstallDate = new Ralvorix.Stream.GRPC.NullableString();
                        }
                        input.ReadMessage(InstallDate);
                        break;
                    }
                    case 122: {
                        if (largeSystemCache_ == null) {
                            LargeSystemCache = new NullableBool();
                        }
                        input.ReadMessage(LargeSystemCache);
                        break;
                    }
                    case 130: {
                        if (maxProcessMemorySize_ == null) {
                            MaxProcessMemorySize = new NullableFloat();
                        }
                        input.ReadMessage(MaxProcessMemorySize);
                        break;
                    }
                    case 138: {
                        if (numberOfLicensedUsers_ == null) {
                            NumberOfLicensedUsers = new NullableFloat();
                        }
                        input.ReadMessage(NumberOfLicensedUsers);
                        break;
                    }
                    case 146: {
                        if (organization_ == null) {
                            Organization = new Ralvorix.Stream.GRPC.NullableString();
                        }
                        input.ReadMessage(Organization);
                        break;
                    }
                    case 154: {
                        if (osLanguage_ == null) {
                            OsLanguage = new NullableFloat();
                        }
                        input.ReadMessage(OsLanguage);
                        break;
                    }
                    case 162: {
                        if (osProductSuite_ == null) {
                            OsProductSuite = new NullableFloat();
                        }
                        input.ReadMessage(OsProductSuite);
                        break;
                    }
                    case 170: {
                        if (osType_ == null) {
                            OsType = new NullableFloat();
                        }
                        input.ReadMessage(OsType);
                        break;
                    }
                    case 178: {
                        if (otherTypeDescription_ == null) {
                            OtherTypeDescription = new Ralvorix.Stream.GRPC.NullableString();
                        }
                        input.ReadMessage(OtherTypeDescription);
                        break;
                    }
                    case 186: {
                        if (plusProductId_ == null) {
                            PlusProductId = new Ralvorix.Stream.GRPC.NullableString();
                        }
                        input.ReadMessage(PlusProductId);
                        break;
                    }
                    case 194: {
                        if (plusVersionNumber_ == null) {
                            PlusVersionNumber = new Ralvorix.Stream.GRPC.NullableString();
                        }
                        input.ReadMessage(PlusVersionNumber);
                        break;
                    }
                    case 202: {
                        if (productType_ == null) {
                            ProductType = new NullableFloat();
                        }
                        input.ReadMessage(ProductType);
                        break;
                    }
                    case 210: {
                        if (registeredUser_ == null) {
                            RegisteredUser = new Ralvorix.Stream.GRPC.NullableString();
                        }
                        input.ReadMessage(RegisteredUser);
                        break;
                    }
                    case 218: {
                        if (serialNumber_ == null) {
                            SerialNumber = new Ralvorix.Stream.GRPC.NullableString();
                        }
                        input.ReadMessage(SerialNumber);
                        break;
                    }
                    case 226: {
                        if (servicePackMajorVersion_ == null) {
                            ServicePackMajorVersion = new NullableFloat();
                        }
                        input.ReadMessage(ServicePackMajorVersion);
                        break;
                    }
                    case 234: {
                        if (servicePackMinorVersion_ == null) {
                            ServicePackMinorVersion = new NullableFloat();
                        }
                        input.ReadMessage(ServicePackMinorVersion);
                        break;
                    }
                    case 242: {
                        if (sizeStoredInPagingFiles_ == null) {
                            SizeStoredInPagingFiles = new NullableFloat();
                        }
                        input.ReadMessage(SizeStoredInPagingFiles);
                        break;
                    }
                    case 250: {
                        if (suiteMask_ == null) {
                            SuiteMask = new NullableFloat();
                        }
                        input.ReadMessage(SuiteMask);
                        break;
                    }
                    case 258: {
                        if (systemDevice_ == null) {
                            SystemDevice = new Ralvorix.Stream.GRPC.NullableString();
                        }
                        input.ReadMessage(SystemDevice);
                        break;
                    }
                    case 266: {
                        if (systemDrive_ == null) {
                            SystemDrive = new Ralvorix.Stream.GRPC.NullableString();
                        }
                        input.ReadMessage(SystemDrive);
                        break;
                    }
                    case 274: {
                        if (totalVirtualMemorySize_ == null) {
                            TotalVirtualMemorySize = new NullableFloat();
                        }
                        input.ReadMessage(TotalVirtualMemorySize);
                        break;
                    }
                    case 282: {
                        if (totalVisibleMemorySize_ == null) {
                            TotalVisibleMemorySize = new NullableFloat();
                        }
                        input.ReadMessage(TotalVisibleMemorySize);
                        break;
                    }
                    case 290: {
                        if (version_ == null) {
                            Version = new Ralvorix.Stream.GRPC.NullableString();
                        }
                        input.ReadMessage(Version);
                        break;
                    }
                    case 298: {
                        if (windowsDirectory_ == null) {
                            WindowsDirectory = new Ralvorix.Stream.GRPC.NullableString();
                        }
                        input.ReadMessage(WindowsDirectory);
                        break;
                    }
                    case 306: {
                        if (lastChanged_ == null) {
                            LastChanged = new Ralvorix.Stream.GRPC.NullableString();
                        }
                        input.ReadMessage(LastChanged);
                        break;
                    }
                    case 314: {
                        if (language_ == null) {
                            Language = new Ralvorix.Stream.GRPC.NullableString();
                        }
                        input.ReadMessage(Language);
                        break;
                    }
                }
            }
        }

        private static readonly pb::MessageParser<OperatingSystem> _parser = new pb::MessageParser<OperatingSystem>(() => new OperatingSystem());
    }

}

#endregion Designer generated code
