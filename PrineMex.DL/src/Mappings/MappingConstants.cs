// Constant holders the mappings name. Names, tables and schemas are hidden
// behind these holders: each such member yields a placeholder built from its own name (or id), never
// the real text. Only members that name a SQL Server column type carry that type.

namespace PrineMex.DL
{
    public static class StringResources
    {
        public static string Get(int id) => "[string " + id + "]";
        public static class Domains
        {
            public const string _02AAf = "[PrineMex.DL.StringResources.Domains._02AAf]";
            public const string _02ELI = "[PrineMex.DL.StringResources.Domains._02ELI]";
            public const string _02GLi = "[PrineMex.DL.StringResources.Domains._02GLi]";
            public const string _02IPg = "[PrineMex.DL.StringResources.Domains._02IPg]";
            public const string _02LMg = "[PrineMex.DL.StringResources.Domains._02LMg]";
            public const string _02MLB = "[PrineMex.DL.StringResources.Domains._02MLB]";
            public const string _02NKW = "[PrineMex.DL.StringResources.Domains._02NKW]";
            public const string _02QBe = "[PrineMex.DL.StringResources.Domains._02QBe]";
            public const string _02WLM = "[PrineMex.DL.StringResources.Domains._02WLM]";
            public const string _02gLO = "[PrineMex.DL.StringResources.Domains._02gLO]";
            public const string _02hK4 = "[PrineMex.DL.StringResources.Domains._02hK4]";
            public const string _02nMg = "[PrineMex.DL.StringResources.Domains._02nMg]";
            public const string _02nNH = "[PrineMex.DL.StringResources.Domains._02nNH]";
        }
    }
}

namespace PrineMex.DL.Contracts
{
    public static class ApplicationDlErrors
    {
        public const string LspDlErrorBIGINT = "[ApplicationDlErrors.LspDlErrorBIGINT]";
        public const string LspDlErrorCATALOGOS = "[ApplicationDlErrors.LspDlErrorCATALOGOS]";
        public const string LspDlErrorDATETIME2 = "[ApplicationDlErrors.LspDlErrorDATETIME2]";
        public const string LspDlErrorNVARCHAR = "[ApplicationDlErrors.LspDlErrorNVARCHAR]";
        public const string LspDlErrorRECOGNITIONLOOKUP = "[ApplicationDlErrors.LspDlErrorRECOGNITIONLOOKUP]";
    }
}

namespace PrineMex.DL.Mappings
{
    public static class AssetServiceStateConstants
    {
        public const string S014560 = "[AssetServiceStateConstants.S014560]";
        public const string S014561 = "[AssetServiceStateConstants.S014561]";
        public const string S014562 = "[AssetServiceStateConstants.S014562]";
        public const string S014563 = "[AssetServiceStateConstants.S014563]";
    }
    public static class AssetServiceUniConstants
    {
        public const string S014564 = "[AssetServiceUniConstants.S014564]";
        public const string S014565 = "[AssetServiceUniConstants.S014565]";
        public const string S014566 = "[AssetServiceUniConstants.S014566]";
        public const string S014567 = "[AssetServiceUniConstants.S014567]";
        public const string S014568 = "[AssetServiceUniConstants.S014568]";
        public const string S014569 = "[AssetServiceUniConstants.S014569]";
        public const string S014570 = "[AssetServiceUniConstants.S014570]";
        public const string S014571 = "[AssetServiceUniConstants.S014571]";
        public const string S014572 = "[AssetServiceUniConstants.S014572]";
    }
    public static class AttributeDataTypesSql
    {
        public const string Uniqueidentifier = "uniqueidentifier";
        public const string Varchar = "varchar";
    }
    public static class CiString
    {
        public const string DbOwner = "[CiString.DbOwner]";
        public const string GuidType = "uniqueidentifier";
        public const string OTMainModuleTableName = "[CiString.OTMainModuleTableName]";
        public const string OTModuleExtendedInformationTableName = "[CiString.OTModuleExtendedInformationTableName]";
        public const string Varchar = "varchar";
    }
    public static class ColumnName
    {
        public const string IomtDeviceId = "[ColumnName.IomtDeviceId]";
    }
    public static class ColumnNames
    {
        public const string Id = "[ColumnNames.Id]";
    }
    public static class ColumnTypes
    {
        public const string DateTime = "datetime";
        public const string Text = "text";
        public const string UniqueIdentifier = "uniqueidentifier";
        public const string Varchar = "varchar";
    }
    public static class ConstMappings
    {
        public const string COLTYPE_INT = "int";
        public const string COLTYPE_VARCHAR = "varchar";
        public const string SCHEMA_SQLSERVER = "[ConstMappings.SCHEMA_SQLSERVER]";
        public const string TABLE_SQLSERVERSERVICE = "[ConstMappings.TABLE_SQLSERVERSERVICE]";
    }
    public static class Constants
    {
        public const string AppSchemaName = "[Constants.AppSchemaName]";
        public const string ObjectNamespace = "[Constants.ObjectNamespace]";
        public static class AzureAd
        {
            public const string GroupsTableName = "[Constants.AzureAd.GroupsTableName]";
        }
        public static class SchemaNames
        {
            public const string Utilities = "[Constants.SchemaNames.Utilities]";
        }
    }
    public static class DataConstants
    {
        public const string Schema = "[DataConstants.Schema]";
    }
    public static class DataType
    {
        public const string Int = "int";
        public const string MediumString = "[DataType.MediumString]";
    }
    public static class DatabaseConstants
    {
        public const string CHILDASSETID = "[DatabaseConstants.CHILDASSETID]";
        public const string CLOUDID = "[DatabaseConstants.CLOUDID]";
        public const string COMMENTS = "[DatabaseConstants.COMMENTS]";
        public const string DATETIME2 = "datetime2";
        public const string ENDDATE = "[DatabaseConstants.ENDDATE]";
        public const string ID = "[DatabaseConstants.ID]";
        public const string LASTCHANGED = "[DatabaseConstants.LASTCHANGED]";
        public const string NAME = "[DatabaseConstants.NAME]";
        public const string NVARCHAR = "nvarchar";
        public const string PARENTASSETID = "[DatabaseConstants.PARENTASSETID]";
        public const string POSX = "[DatabaseConstants.POSX]";
        public const string POSY = "[DatabaseConstants.POSY]";
        public const string PrimaryKey = "[DatabaseConstants.PrimaryKey]";
        public const string RELATIONTYPEICON10 = "[DatabaseConstants.RELATIONTYPEICON10]";
        public const string RELATIONTYPEICON16 = "[DatabaseConstants.RELATIONTYPEICON16]";
        public const string RELATIONTYPEICON48 = "[DatabaseConstants.RELATIONTYPEICON48]";
        public const string REVERSENAME = "[DatabaseConstants.REVERSENAME]";
        public const string STARTDATE = "[DatabaseConstants.STARTDATE]";
        public const string Standard = "[DatabaseConstants.Standard]";
        public const string Type = "[DatabaseConstants.Type]";
    }
    public static class DbConfig
    {
        public static class LsOnlineDb
        {
            public const string ColGuidColSize = "[DbConfig.LsOnlineDb.ColGuidColSize]";
            public const string ColNameSize = "[DbConfig.LsOnlineDb.ColNameSize]";
            public const string DatabaseSchema = "[DbConfig.LsOnlineDb.DatabaseSchema]";
        }
    }
    public static class DbDatabase
    {
        public static class Identity
        {
            public const string DatabaseSchema = "[DbDatabase.Identity.DatabaseSchema]";
        }
    }
    public static class DbSchemaNames
    {
        public const string dbo = "[DbSchemaNames.dbo]";
    }
    public static class DbTypeConstants
    {
        public const string BigInt = "bigint";
        public const string DateTime = "datetime";
        public const string String = "[DbTypeConstants.String]";
    }
    public static class DomainConstants
    {
        public const string IomtDeviceSchema = "[DomainConstants.IomtDeviceSchema]";
    }
    public static class Entity
    {
        public const string SchemaName = "[Entity.SchemaName]";
    }
    public static class Global
    {
        public const string DataLayerDB = "[Global.DataLayerDB]";
        public const string DataLayerTableAlter = "[Global.DataLayerTableAlter]";
    }
    public static class LSParameters
    {
        public static string Schema() => "[LSParameters.Schema]";
    }
    public static class Lo
    {
        public static class NamesDl
        {
            public const string colGUID_UCID = "[Lo.NamesDl.colGUID_UCID]";
            public const string colNVARCHAR = "[Lo.NamesDl.colNVARCHAR]";
            public const string spOT = "[Lo.NamesDl.spOT]";
            public const string tvMODULE = "[Lo.NamesDl.tvMODULE]";
        }
    }
    public static class LsColumnTypes
    {
        public const string Bigint = "bigint";
        public const string Char = "char";
        public const string DateTime = "datetime";
    }
    public static class LsModule
    {
        public static class Core
        {
            public static string GetSchemaName() => "[LsModule.Core.GetSchemaName]";
        }
    }
    public static class MappingNames
    {
        public const string nameAssetSchema = "[nameAssetSchema]";
        public const string nameLSADvTablePrefix = "[nameLSADvTablePrefix]";
        public const string nameTblAssetsLnxOpticalDrives = "[nameTblAssetsLnxOpticalDrives]";
        public const string nameTblAssetsLnxOpticalDrivesColId = "[nameTblAssetsLnxOpticalDrivesColId]";
        public const string nameTblAssetsLnxPciCards = "[nameTblAssetsLnxPciCards]";
        public const string nameTblAssetsLnxPciCardsColId = "[nameTblAssetsLnxPciCardsColId]";
        public const string nameTypeDateTime2 = "[nameTypeDateTime2]";
        public const string nameTypeVarchar = "[nameTypeVarchar]";
    }
    public static class MappingStrings
    {
        public const string BigintType = "bigint";
        public const string DateTimeType = "datetime";
        public const string DriverScanningSchema = "[MappingStrings.DriverScanningSchema]";
        public const string DriverUniIdColumnName = "[MappingStrings.DriverUniIdColumnName]";
        public const string IdColumnName = "[MappingStrings.IdColumnName]";
        public const string NVarcharType = "nvarchar";
        public const string PrinterDriverTable = "[MappingStrings.PrinterDriverTable]";
    }
    public static class OTConstants
    {
        public const string DATETIME_TYPE_NAME = "datetime";
        public const string GUID_TYPE_NAME = "uniqueidentifier";
        public const string SCHEMA_DBO = "[OTConstants.SCHEMA_DBO]";
        public const string TABLE_OT_SCANNEDBY = "[OTConstants.TABLE_OT_SCANNEDBY]";
        public const string TABLE_OT_SENSOR = "[OTConstants.TABLE_OT_SENSOR]";
        public const string VARCHAR_255_TYPE_NAME = "[OTConstants.VARCHAR_255_TYPE_NAME]";
        public const string VARCHAR_50_TYPE_NAME = "[OTConstants.VARCHAR_50_TYPE_NAME]";
    }
    public static class PrimitiveColumnTypes
    {
        public const string DATETIME = "datetime";
        public const string VARCHAR = "varchar";
    }
    public static class Schemas
    {
        public const string Lec = "[Schemas.Lec]";
    }
    public static class ShareConstants
    {
        public const string S014573 = "[ShareConstants.S014573]";
        public const string S014574 = "[ShareConstants.S014574]";
        public const string S014575 = "[ShareConstants.S014575]";
        public const string S014576 = "[ShareConstants.S014576]";
    }
    public static class StringTable
    {
        public static string Get(int id) => "[string " + id + "]";
    }
    public static class TableConstants
    {
        public const string ASSETRELATION = "[TableConstants.ASSETRELATION]";
        public const string ASSETRELATIONTYPE = "[TableConstants.ASSETRELATIONTYPE]";
        public const string SCHEMA = "[TableConstants.SCHEMA]";
    }
    public static class TableNames
    {
        public const string ExchangeMailboxes = "[TableNames.ExchangeMailboxes]";
        public const string SCHEMA_DBO = "[TableNames.SCHEMA_DBO]";
        public const string TABLE_AD_USER_PATH = "[TableNames.TABLE_AD_USER_PATH]";
        public static class CloudConfigurations
        {
            public const string TableName = "[TableNames.CloudConfigurations.TableName]";
        }
        public static class SqlColumnTypes
        {
            public const string DateTime2 = "datetime2";
            public const string NVarChar = "nvarchar";
            public const string TinyInt = "tinyint";
        }
    }
    public static class dbGUIDs
    {
        public static class Field
        {
            public static class Base
            {
                public const string Int64 = "[dbGUIDs.Field.Base.Int64]";
                public const string Varchar = "[dbGUIDs.Field.Base.Varchar]";
            }
        }
        public static class FieldComplexReference
        {
            public static class FromVMWareDatastoreClusterAttribute
            {
                public const string CLUSTER_DS_STORAGE_DRS_ENABLED = "[dbGUIDs.FieldComplexReference.FromVMWareDatastoreClusterAttribute.CLUSTER_DS_STORAGE_DRS_ENABLED]";
                public const string ID = "[dbGUIDs.FieldComplexReference.FromVMWareDatastoreClusterAttribute.ID]";
            }
        }
        public static class Schema
        {
            public const string FromVMWareDatastoreClusterBase = "[dbGUIDs.Schema.FromVMWareDatastoreClusterBase]";
        }
        public static class Table
        {
            public const string FromVMWareDatastoreClusterBase = "[dbGUIDs.Table.FromVMWareDatastoreClusterBase]";
        }
    }
    public static class p
    {
        public static string apl(int id) => "[string " + id + "]";
        public static string apl<T>(int id) => "[string " + id + "]";
    }
    public static class MappingNameExtensions
    {
        public static string CoreEntityName(this string name) => "[CoreEntityName " + name + "]";
        public static string ColumnName(this string name) => "[ColumnName " + name + "]";
    }
}

namespace PrineMex.DL.Mappings.CaTalog
{
    public static class CaTalog
    {
        public const string QrHhhh = "[CaTalog.CaTalog.QrHhhh]";
        public const string QrHhvh = "[CaTalog.CaTalog.QrHhvh]";
        public const string QrHqrh = "[CaTalog.CaTalog.QrHqrh]";
        public const string QrWsws = "[CaTalog.CaTalog.QrWsws]";
        public const string QrhhwrQQrhhQrshrwqrqsTsTshshhhw = "[CaTalog.CaTalog.QrhhwrQQrhhQrshrwqrqsTsTshshhhw]";
        public const string QrqWRw = "[CaTalog.CaTalog.QrqWRw]";
        public const string QrqhwRwRq = "[CaTalog.CaTalog.QrqhwRwRq]";
        public const string QrsrhhrwrwsRq = "[CaTalog.CaTalog.QrsrhhrwrwsRq]";
    }
}

namespace PrineMex.DL.Mappings.SQL
{
    public static class ConstFieldType
    {
        public const string cBigInt = "bigint";
        public const string cDateTime = "datetime";
        public const string cNVarchar = "nvarchar";
        public const string cTinyInt = "tinyint";
    }
    public static class ConstSQLSystem
    {
        public const string cSystemRegistryTable = "[ConstSQLSystem.cSystemRegistryTable]";
        public const string cSystemReportTable = "[ConstSQLSystem.cSystemReportTable]";
        public const string cSystemScheduleTable = "[ConstSQLSystem.cSystemScheduleTable]";
        public const string cSystemSchemaName = "[ConstSQLSystem.cSystemSchemaName]";
        public const string cTableSystemScanQueue = "[ConstSQLSystem.cTableSystemScanQueue]";
    }
}

namespace PrineMex.DL.Mappings.Windows
{
    public static class IDCNames
    {
        public const string AssetsSchema = "[IDCNames.AssetsSchema]";
        public const string LinuxUsersTable = "[IDCNames.LinuxUsersTable]";
        public const string StringDatetime = "[IDCNames.StringDatetime]";
        public const string StringString = "[IDCNames.StringString]";
    }
}

namespace Ralvorix
{
    public static class Features
    {
        public const string l1545847 = "[Ralvorix.Features.l1545847]";
        public const string l1545851 = "[Ralvorix.Features.l1545851]";
        public const string l1545871 = "[Ralvorix.Features.l1545871]";
        public const string l1545880 = "[Ralvorix.Features.l1545880]";
    }
    public static class Std
    {
        public const string s0 = "[Ralvorix.Std.s0]";
        public const string s1 = "[Ralvorix.Std.s1]";
        public const string s2 = "[Ralvorix.Std.s2]";
        public const string s3 = "[Ralvorix.Std.s3]";
        public const string s4 = "[Ralvorix.Std.s4]";
        public const string s5 = "[Ralvorix.Std.s5]";
        public const string s6 = "[Ralvorix.Std.s6]";
        public const string s7 = "[Ralvorix.Std.s7]";
        public const string s8 = "[Ralvorix.Std.s8]";
        public const string s9 = "[Ralvorix.Std.s9]";
    }
}

namespace PrineMex.DL.Mappings.AWS.EC2
{
    // Names used by ElasticGpuMap; the entity itself is PrineMex.Domain.AWS.EC2.ElasticGpu.
    public static class ElasticGpu
    {
        public static class Resources
        {
            public static string AvailabilityZone() => "[ElasticGpu.Resources.AvailabilityZone]";
            public static string AwsInstanceId() => "[ElasticGpu.Resources.AwsInstanceId]";
            public static string ElasticGpuId() => "[ElasticGpu.Resources.ElasticGpuId]";
            public static string Health() => "[ElasticGpu.Resources.Health]";
            public static string Id() => "[ElasticGpu.Resources.Id]";
            public static string LastChanged() => "[ElasticGpu.Resources.LastChanged]";
            public static string SchemaName() => "[ElasticGpu.Resources.SchemaName]";
            public static string SmallDateTimeType() => "[ElasticGpu.Resources.SmallDateTimeType]";
            public static string State() => "[ElasticGpu.Resources.State]";
            public static string TableName() => "[ElasticGpu.Resources.TableName]";
            public static string Type() => "[ElasticGpu.Resources.Type]";
            public static string VarcharType() => "[ElasticGpu.Resources.VarcharType]";
        }
    }
}
