/*
 * Builds Entity Framework Core runtime metadata that maps the LogonInfo domain class to the
 * dbo.LogonInfo SQL Server table. Create registers the entity type on a RuntimeModel, adds its six
 * properties with their column types, lengths and nullability, and makes Id the primary key.
 * CreateAnnotations then attaches table-level relational settings to the entity type that Create
 * returned, so Create has to run first. Each property is read and written through its
 * compiler-generated auto-property backing field, which is located by reflection.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class LogonInfoEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The property and key counts size the entity type up front and match the six
            // AddProperty calls and the single AddKey call below, so keep them in step when
            // properties are added or removed.
            RuntimeEntityType runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.LogonInfo",
                typeof(PrineMex.Domain.LogonInfo),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyCount: 6,
                keyCount: 1);

            // A sentinel of 0 means an entity whose Id is still 0 counts as having no key yet, so
            // the database supplies the value on insert. The Throw save behavior makes saving a
            // change to Id on an already stored entity fail.
            RuntimeProperty id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.LogonInfo).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.LogonInfo).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.OnAdd,
                sentinel: 0);
            // The IdentityColumn strategy ties the OnAdd generation above to a SQL Server identity
            // column.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            RuntimeProperty logonCount = runtimeEntityType.AddProperty(
                "LogonCount",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.LogonInfo).GetProperty("LogonCount", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.LogonInfo).GetField("<LogonCount>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            // LogonCount is also an int, so None keeps SQL Server from treating it as generated;
            // the application must set its value.
            logonCount.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            RuntimeProperty appname = runtimeEntityType.AddProperty(
                "Appname",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.LogonInfo).GetProperty("Appname", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.LogonInfo).GetField("<Appname>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 300,
                unicode: false);
            // The explicit text column type decides how the column is declared, while the 300
            // length and the non-Unicode flag remain in the property metadata.
            appname.AddAnnotation("Relational:ColumnType", "text");
            appname.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            RuntimeProperty hostId = runtimeEntityType.AddProperty(
                "HostId",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.LogonInfo).GetProperty("HostId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.LogonInfo).GetField("<HostId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 15);
            // char(15) is fixed length, so SQL Server pads shorter values with trailing spaces.
            // For example, a seven-character host id is stored and read back as fifteen
            // characters.
            hostId.AddAnnotation("Relational:ColumnType", "char(15)");
            hostId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime lets a row exist before any logon time has been recorded.
            RuntimeProperty lastLogon = runtimeEntityType.AddProperty(
                "LastLogon",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.LogonInfo).GetProperty("LastLogon", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.LogonInfo).GetField("<LastLogon>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            lastLogon.AddAnnotation("Relational:ColumnType", "datetime");
            lastLogon.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            RuntimeProperty user_ = runtimeEntityType.AddProperty(
                "User_",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.LogonInfo).GetProperty("User_", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.LogonInfo).GetField("<User_>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: int.MaxValue);
            user_.AddAnnotation("Relational:ColumnType", "text");
            user_.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key is made of Id alone.
            RuntimeKey key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null function, query and view annotations, together with the table name below, make
            // the entity map to the dbo.LogonInfo table rather than to a function, a raw query or
            // a view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "LogonInfo");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Setting this to false stops EF Core from using an OUTPUT clause when saving to this
            // table, so it reads back generated values such as Id in another way.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
