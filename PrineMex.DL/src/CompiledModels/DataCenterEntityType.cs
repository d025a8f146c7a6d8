/*
 * Describes the DataCenter entity to Entity Framework Core's runtime model: its four properties,
 * primary key, index, table mapping and its required link to VCenter. Create builds the entity
 * type. CreateForeignKey1 then wires the VcenterId foreign key to the principal's AssetId key and
 * adds the VCenter.DataCenter collection. CreateAnnotations sets the dbo.DataCenter table mapping.
 * CreateForeignKey1 needs both entity types to exist first, because it looks up properties and
 * keys by name.
 */
#pragma warning disable 219, 162


using PrineMex.Domain.vCenter;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.ValueGeneration;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class DataCenterEntityType
    {
        public DataCenterEntityType() { }
        
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // Snapshot tracking means changes are detected by comparing entities with stored
            // original values. The numeric arguments are passed through as they stand.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.vCenter.DataCenter",
                typeof(DataCenter),
                baseEntityType,
                false,
                ChangeTrackingStrategy.Snapshot,
                null,
                false,
                null,
                null,
                0, 4, 0, 4, 0, 0, 1, 1, 0, 1, 0);

            // Each property binds to the public property and also to its auto-property backing
            // field, so values can be read or written without going through the setter.
            var dataCenterId = runtimeEntityType.AddProperty(
                "DataCenterId",
                typeof(int),
                propertyInfo: typeof(DataCenter).GetProperty("DataCenterId", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(DataCenter).GetField("<DataCenterId>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // The column is spelled DatacenterId, not DataCenterId, so raw SQL must use the
            // column's casing.
            dataCenterId.AddAnnotation("Relational:ColumnName", "DatacenterId");
            dataCenterId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Name is the only nullable string and allows up to 256 characters; Source below is
            // required and allows 255.
            var name = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(DataCenter).GetProperty("Name", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(DataCenter).GetField("<Name>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                nullable: true,
                maxLength: 256);
            name.AddAnnotation("Relational:ColumnName", "Name");
            name.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var source = runtimeEntityType.AddProperty(
                "Source",
                typeof(string),
                propertyInfo: typeof(DataCenter).GetProperty("Source", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(DataCenter).GetField("<Source>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                maxLength: 255);
            source.AddAnnotation("Relational:ColumnName", "Source");
            source.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // VcenterId has no column-name annotation, so its column takes the property name; it
            // holds the foreign key set up in CreateForeignKey1.
            var vCenterId = runtimeEntityType.AddProperty(
                "VcenterId",
                typeof(int),
                propertyInfo: typeof(DataCenter).GetProperty("VcenterId", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(DataCenter).GetField("<VcenterId>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                sentinel: 0);
            vCenterId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var key = runtimeEntityType.AddKey(
                new[] { dataCenterId });
            runtimeEntityType.SetPrimaryKey(key);

            // The index is non-unique, so one vCenter can have many data centers, and lookups by
            // VcenterId are faster.
            var index = runtimeEntityType.AddIndex(
                new[] { vCenterId });

            return runtimeEntityType;
        }

        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // FindKey returns the VCenter key on AssetId only if the principal already defines it.
            // Restrict blocks deleting a vCenter that still has data centers, and required means
            // every DataCenter must reference one.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("VcenterId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("AssetId") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Restrict,
                required: true);

            // The navigation is declared on the principal side only, as VCenter's
            // List<DataCenter>; DataCenter gets no reference back to its VCenter.
            principalEntityType.AddNavigation("DataCenter",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<DataCenter>),
                propertyInfo: typeof(VCenter).GetProperty("DataCenter", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(VCenter).GetField("<DataCenter>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance));

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null function, SQL query and view entries leave the entity mapped to the
            // dbo.DataCenter table alone.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "DataCenter");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("UsePropertyAccessMode", false);
        }
    }
}
