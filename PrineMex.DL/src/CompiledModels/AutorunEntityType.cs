/*
 * Builds the EF Core runtime metadata that maps the Autorun entity to the dbo.Autorun table: five
 * scalar properties, a primary key, three indexes, three required foreign keys with their
 * navigations, and table annotations. Create has to run before the other methods, because the
 * foreign-key methods look up properties by name on the entity type it returns. Each
 * CreateForeignKey method takes the Autorun type as the dependent and a principal type whose key
 * is found through that type's "AID" property. The counts given to AddEntityType match what the
 * later calls add: five properties, one key, three indexes, three foreign keys and three
 * navigations on Autorun.
 */
namespace PrineMex.DL.CompiledModels
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Storage;

    /// <summary>
    /// Has only static methods that take the model or entity types to work on, so no state is kept
    /// between calls.
    /// </summary>
    [EntityFrameworkInternal]
    public class AutorunEntityType
    {
        /// <summary>
        /// Registers Autorun in the model, under baseEntityType if one is given (null means no base
        /// type). It returns the entity type that the foreign-key methods and CreateAnnotations
        /// then receive.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // sharedClrType false ties the Autorun CLR type to this one entity type, and the null
            // indexerPropertyInfo means it has no indexer-backed properties.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Autorun.Autorun",
                typeof(PrineMex.Domain.Autorun.Autorun),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyCount: 5,
                complexPropertyCount: 0,
                navigationCount: 3,
                foreignKeyCount: 3,
                unnamedIndexCount: 3,
                keyCount: 1);

            // Each property binds both the public property and its auto-property backing field,
            // using DeclaredOnly, so both must be declared on Autorun itself rather than
            // inherited. AID is generated on add with sentinel 0: an entity whose AID is still 0
            // gets its value from the database on insert. Throw after save means changing AID on
            // an already saved entity raises an exception.
            var AID = runtimeEntityType.AddProperty(
                "AID",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.Autorun.Autorun).GetProperty("AID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Autorun.Autorun).GetField("<AID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.OnAdd,
                sentinel: 0);
            // The value "1, 1" is the SQL Server IDENTITY seed and increment, so the first row
            // gets 1, the next 2, and so on.
            AID.AddAnnotation("SqlServer:Identity", "1, 1");
            AID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // The local variable is AssetID, but the model property is "AssetId".
            // CreateForeignKey1 finds it by that exact string, so a rename must change both
            // places.
            var AssetID = runtimeEntityType.AddProperty(
                "AssetId",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.Autorun.Autorun).GetProperty("AssetId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Autorun.Autorun).GetField("<AssetId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            // Strategy None keeps this foreign-key column from becoming an identity column; its
            // value comes from the application.
            AssetID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var UniID = runtimeEntityType.AddProperty(
                "UniID",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.Autorun.Autorun).GetProperty("UniID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Autorun.Autorun).GetField("<UniID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            UniID.AddAnnotation("SqlServer:Identity", "1, 1");
            UniID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var LocID = runtimeEntityType.AddProperty(
                "LocID",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.Autorun.Autorun).GetProperty("LocID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Autorun.Autorun).GetField("<LocID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            LocID.AddAnnotation("SqlServer:Identity", "1, 1");
            LocID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // loadDate is generated on add, and its sentinel equals default(DateTime). An entity
            // left at that value is inserted with the database default; any other value is sent as
            // is. Save after save means later edits are written back.
            var loadDate = runtimeEntityType.AddProperty(
                "loadDate",
                typeof(DateTime),
                propertyInfo: typeof(PrineMex.Domain.Autorun.Autorun).GetProperty("loadDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Autorun.Autorun).GetField("<loadDate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                valueGenerated: ValueGenerated.OnAdd,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            // getdate() is the SQL Server current date-time function, used as the column default.
            loadDate.AddAnnotation("SqlServer:DefaultValueSql", "getdate()");
            loadDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key is AID alone, and it is the only key on Autorun, as keyCount 1
            // declares.
            var key = runtimeEntityType.AddKey(
                new[] { AID });
            runtimeEntityType.SetPrimaryKey(key);

            // One unnamed single-column index is added for each foreign-key column (AssetId,
            // LocID, UniID), which accounts for unnamedIndexCount 3.
            var index = runtimeEntityType.AddIndex(
                new[] { AssetID });

            var index0 = runtimeEntityType.AddIndex(
                new[] { LocID });

            var index1 = runtimeEntityType.AddIndex(
                new[] { UniID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Links AssetId to the principal's key on its "AID" property, so that key must already
        /// exist on the principal type. Cascade deletes Autorun rows along with their principal,
        /// and required means AssetId must refer to an existing row. Only the dependent-side
        /// navigation "asset" is added; no collection is added on the principal.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AssetId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("AID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            declaringEntityType.AddNavigation("asset",
                runtimeForeignKey,
                onDependent: true,
                typeof(PrineMex.Domain.Asset),
                propertyInfo: typeof(PrineMex.Domain.Autorun.Autorun).GetProperty("asset", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Autorun.Autorun).GetField("<asset>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Links LocID to the AutorunLoc principal's "AID" key with cascade delete, and adds
        /// navigations in both directions: autorunLoc on Autorun and autoruns on AutorunLoc.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("LocID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("AID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            declaringEntityType.AddNavigation("autorunLoc",
                runtimeForeignKey,
                onDependent: true,
                typeof(PrineMex.Domain.Autorun.AutorunLoc),
                propertyInfo: typeof(PrineMex.Domain.Autorun.Autorun).GetProperty("autorunLoc", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Autorun.Autorun).GetField("<autorunLoc>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The inverse navigation is a List<Autorun> declared on AutorunLoc and marked
            // onDependent false, so it holds every Autorun whose LocID refers to that principal.
            principalEntityType.AddNavigation("autoruns",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<PrineMex.Domain.Autorun.Autorun>),
                propertyInfo: typeof(PrineMex.Domain.Autorun.AutorunLoc).GetProperty("autoruns", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Autorun.AutorunLoc).GetField("<autoruns>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Same pattern as CreateForeignKey2 for UniID and the AutorunUni principal: required,
        /// cascade delete, and navigations on both sides.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("UniID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("AID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            declaringEntityType.AddNavigation("autorunUni",
                runtimeForeignKey,
                onDependent: true,
                typeof(PrineMex.Domain.Autorun.AutorunUni),
                propertyInfo: typeof(PrineMex.Domain.Autorun.Autorun).GetProperty("autorunUni", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Autorun.Autorun).GetField("<autorunUni>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The name "autoruns" is reused here without a clash because this navigation belongs
            // to a different principal type (AutorunUni) than the one in CreateForeignKey2.
            principalEntityType.AddNavigation("autoruns",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<PrineMex.Domain.Autorun.Autorun>),
                propertyInfo: typeof(PrineMex.Domain.Autorun.AutorunUni).GetProperty("autoruns", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Autorun.AutorunUni).GetField("<autoruns>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the relational mapping: table Autorun in schema dbo. The null function, SQL query
        /// and view entries leave the entity mapped to the table alone.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Autorun");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("UpdateDependent", false);
        }
    }
}
