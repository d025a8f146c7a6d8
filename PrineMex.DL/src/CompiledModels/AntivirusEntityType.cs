/*
 * Describes to Entity Framework Core how the Antivirus domain class maps onto the dbo.Antivirus
 * table, as runtime metadata built through direct API calls. Create registers the entity with its
 * seven scalar properties, a primary key on Id and an index on AssetID. CreateForeignKey1 then
 * ties AssetID to the Id key of the Asset entity and adds a navigation on each side.
 * CreateAnnotations sets the table-level relational settings. CreateForeignKey1 looks up
 * properties by name, so Create must already have populated the Antivirus type, and the principal
 * type must already hold an Id property with a key on it.
 */
namespace PrineMex.DL.CompiledModels {
    
    /// <summary>
    /// Internal compiled entity type representing PrineMex.Domain.Antivirus.
    /// This class is part of EF Core's compiled model infrastructure and should not be used directly.
    /// </summary>
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute()]
    public class AntivirusEntityType {
        
        public AntivirusEntityType() {
            
        }
        
        /// <summary>
        /// Adds the Antivirus entity to the given model and returns it. baseEntityType is passed
        /// straight through, so null leaves the entity without a base type in the model. Snapshot
        /// change tracking means EF detects edits by comparing current values with a copy taken
        /// when the entity was loaded, not through change notifications. The entity must be added
        /// here before any property can be attached to it.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null) {
            global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType;
            global::Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty id;
            global::Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty assetId;
            global::Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty antivirusResourceId;
            global::Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty displayname;
            global::Microsoft.EntityFrameworkCore.Metadata.RuntimeKey key;
            runtimeEntityType = model.AddEntityType("PrineMex.Domain.Antivirus", typeof(global::PrineMex.Domain.Antivirus), baseEntityType, false, global::Microsoft.EntityFrameworkCore.ChangeTrackingStrategy.Snapshot, null, false, null, null, 0, 7, 0, 1, 0, 0, 1, 1, 0, 1, 0);
            // Id is an int that is filled on insert (ValueGenerated.OnAdd). Its after-save
            // behavior Throw makes EF raise an error if the key of a saved, tracked entity is
            // modified. The trailing 0 is the sentinel: an Id still equal to 0 counts as unset, so
            // EF omits it from the INSERT and takes the database value. Every property here passes
            // the auto-property backing field. PreferFieldDuringConstruction makes EF write that
            // field when it materializes rows. DeclaredOnly limits reflection to members declared
            // on Antivirus itself, so inherited members would not be found.
            id = runtimeEntityType.AddProperty("Id", typeof(int), typeof(global::PrineMex.Domain.Antivirus).GetProperty("Id", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), typeof(global::PrineMex.Domain.Antivirus).GetField("<Id>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferFieldDuringConstruction, false, false, global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd, global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save, global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw, null, null, null, null, null, null, null, null, null, null, null, null, 0);
            // The property is stored in a column named "ID". The IdentityColumn strategy tells the
            // SQL Server provider that the value comes from an IDENTITY column.
            id.AddAnnotation("Relational:ColumnName", "ID");
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
            // AssetID is a non-nullable int that EF never generates. It must be set by the
            // application or filled in by relationship fix-up from the Asset navigation through
            // the foreign key added in CreateForeignKey1.
            assetId = runtimeEntityType.AddProperty("AssetID", typeof(int), typeof(global::PrineMex.Domain.Antivirus).GetProperty("AssetID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), typeof(global::PrineMex.Domain.Antivirus).GetField("<AssetID>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferFieldDuringConstruction, false, false, global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never, global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save, global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save, null, null, null, null, null, null, null, null, null, null, null, null, 0);
            // A strategy of None explicitly opts this property out of SQL Server identity and
            // sequence generation. The same annotation is repeated on every non-key property
            // below.
            assetId.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            // AntivirusResourceId is a nullable string with a maximum length of 300, which the
            // provider uses for the column type and for parameter sizing. Its column name differs
            // from the property name and is set on the next line.
            antivirusResourceId = runtimeEntityType.AddProperty("AntivirusResourceId", typeof(string), typeof(global::PrineMex.Domain.Antivirus).GetProperty("AntivirusResourceId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), typeof(global::PrineMex.Domain.Antivirus).GetField("<AntivirusResourceId>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferFieldDuringConstruction, true, false, global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never, global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save, global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save, 300, null, null, null, null, null, null, null, null, null, null, null, null);
            antivirusResourceId.AddAnnotation("Relational:ColumnName", "AGUID");
            antivirusResourceId.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            // DisplayName is declared non-nullable, unlike AntivirusResourceId, so the relational
            // model treats its column as NOT NULL. The column name "displayName" differs from the
            // property only in the case of its first letter.
            displayname = runtimeEntityType.AddProperty("DisplayName", typeof(string), typeof(global::PrineMex.Domain.Antivirus).GetProperty("DisplayName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), typeof(global::PrineMex.Domain.Antivirus).GetField("<DisplayName>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferFieldDuringConstruction, false, false, global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never, global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save, global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save, null, null, null, null, null, null, null, null, null, null, null, null, new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
            displayname.AddAnnotation("Relational:ColumnName", "displayName");
            displayname.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            // AntivirusSnapshotId, IsEnabled and IsXProtectOn are nullable, so null is a valid
            // stored value for each of them. None of these three gets a ColumnName annotation, so
            // each keeps its property name as its column name.
            global::Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty antivirusSnapshotId = runtimeEntityType.AddProperty("AntivirusSnapshotId", typeof(int?), typeof(global::PrineMex.Domain.Antivirus).GetProperty("AntivirusSnapshotId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), typeof(global::PrineMex.Domain.Antivirus).GetField("<AntivirusSnapshotId>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferFieldDuringConstruction, true, false, global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never, global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save, global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save, null, null, null, null, null, null, null, null, null, null, null, null, null);
            antivirusSnapshotId.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            global::Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty isEnabled = runtimeEntityType.AddProperty("IsEnabled", typeof(bool?), typeof(global::PrineMex.Domain.Antivirus).GetProperty("IsEnabled", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), typeof(global::PrineMex.Domain.Antivirus).GetField("<IsEnabled>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferFieldDuringConstruction, true, false, global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never, global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save, global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save, null, null, null, null, null, null, null, null, null, null, null, null, null);
            isEnabled.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            global::Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty isXProtectOn = runtimeEntityType.AddProperty("IsXProtectOn", typeof(bool?), typeof(global::PrineMex.Domain.Antivirus).GetProperty("IsXProtectOn", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), typeof(global::PrineMex.Domain.Antivirus).GetField("<IsXProtectOn>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferFieldDuringConstruction, true, false, global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never, global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save, global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save, null, null, null, null, null, null, null, null, null, null, null, null, null);
            isXProtectOn.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            // The primary key is the Id column alone. It is also the key used to identify tracked
            // instances.
            key = runtimeEntityType.AddKey(new global::Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty[] {
                id});
            runtimeEntityType.SetPrimaryKey(key);
            // Adds an unnamed, non-unique index on AssetID, so many Antivirus rows may refer to
            // the same asset. The index supports lookups through the foreign key that
            // CreateForeignKey1 builds on this column.
            runtimeEntityType.AddIndex(new global::Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty[] {
                assetId}, null, false);
            return runtimeEntityType;
        }
        
        /// <summary>
        /// Links the Antivirus type, passed as declaringEntityType, to the Asset type, passed as
        /// principalEntityType. Each FindProperty result is cast and passed on directly. If a
        /// property name is missing, null therefore flows into AddForeignKey, which is why both
        /// types must be populated first.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType) {
            global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey foreignKey1;
            global::Microsoft.EntityFrameworkCore.Metadata.RuntimeNavigation navigation;
            global::Microsoft.EntityFrameworkCore.Metadata.RuntimeNavigation navigation1;
            // AssetID references the principal key on Id. Cascade means that deleting an Asset
            // also deletes its Antivirus rows. The key is not unique, which makes the relationship
            // one-to-many, and it is required, so every Antivirus must point at an existing Asset.
            foreignKey1 = declaringEntityType.AddForeignKey(new global::Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty[] {
                        ((global::Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty)(declaringEntityType.FindProperty("AssetID")))}, principalEntityType.FindKey(new global::Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty[] {
                        ((global::Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty)(principalEntityType.FindProperty("Id")))}), principalEntityType, global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade, false, true, false, false);
            // Asset is the reference navigation on the dependent side, as the onDependent flag of
            // true shows. The two trailing flags leave it out of eager loading and allow lazy
            // loading.
            navigation = declaringEntityType.AddNavigation("Asset", foreignKey1, true, typeof(global::PrineMex.Domain.Asset), typeof(global::PrineMex.Domain.Antivirus).GetProperty("Asset", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), typeof(global::PrineMex.Domain.Antivirus).GetField("<Asset>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferFieldDuringConstruction, false, true);
            // Antiviruses is the collection navigation on Asset, typed as List<Antivirus>, with
            // onDependent set to false so it sits on the principal side. Both navigations share
            // foreignKey1. EF therefore keeps Asset, Asset.Antiviruses and AssetID consistent with
            // each other when it performs fix-up.
            navigation1 = principalEntityType.AddNavigation("Antiviruses", foreignKey1, false, typeof(global::System.Collections.Generic.List<global::PrineMex.Domain.Antivirus>), typeof(global::PrineMex.Domain.Asset).GetProperty("Antiviruses", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), typeof(global::PrineMex.Domain.Asset).GetField("<Antiviruses>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferFieldDuringConstruction, false, true);
            return foreignKey1;
        }
        
        /// <summary>
        /// Maps the entity to the table Antivirus in the dbo schema. The null function, SQL query
        /// and view entries mean that reads and writes go only to that table. Setting
        /// IsTableExcludedFromMigrations to false keeps the table under migrations.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType) {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Antivirus");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
