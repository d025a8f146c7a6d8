/*
 * Describes the Office365AssignedPlan entity to Entity Framework Core as runtime metadata, so the
 * model needs no building at startup. Create registers the entity type on a RuntimeModel with its
 * seven properties, its primary key on AssignedPlanId and two indexes, and returns that type.
 * CreateForeignKey1 and CreateForeignKey2 then take it as the declaring type and look up
 * OrganizationId and UserId by name, so Create must run before them. Each foreign key method also
 * adds an AssignedPlans collection to its principal type. CreateAnnotations maps the type to the
 * dbo.Office365AssignedPlan table.
 */
#pragma warning disable 1591

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// The class keeps no state, and all its members are static methods that take the model or
    /// entity types as arguments.
    /// </summary>
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class Office365AssignedPlanEntityType
    {
        /// <summary>
        /// Builds the entity type inside the given model; a null baseEntityType means the entity
        /// has no base type in the model.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType? baseEntityType = null)
        {
            // The counts agree with what the method adds below: seven AddProperty calls, one
            // AddKey, and two unnamed AddIndex calls. The two foreign keys come later from
            // CreateForeignKey1 and CreateForeignKey2.
            var runtimeEntityType = model.AddEntityType(
                        "PrineMex.Domain.Office365.Office365AssignedPlan",
                        typeof(global::PrineMex.Domain.Office365.Office365AssignedPlan),
                        baseEntityType,
                        propertyCount: 7,
                        foreignKeyCount: 2,
                        unnamedIndexCount: 2,
                        keyCount: 1);

            // PreferField makes EF read and write the AssignedPlanId field directly instead of
            // going through the property. With OnAdd and a sentinel of 0, an entity whose key is
            // still 0 is treated as new, so the database supplies the value on insert. The Throw
            // after-save behavior rejects any change to the key once the row is saved.
            var AssignedPlanId = runtimeEntityType.AddProperty(
                "AssignedPlanId",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Office365.Office365AssignedPlan).GetProperty("AssignedPlanId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Office365.Office365AssignedPlan).GetField("AssignedPlanId", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // The seed and increment are both 1, so the first inserted row gets 1 and the next
            // gets 2.
            AssignedPlanId.AddAnnotation("SqlServer:Identity", "1, 1");
            // The IdentityColumn strategy matches the annotation above, so SQL Server produces the
            // key and EF reads it back after the insert.
            AssignedPlanId.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // ConsumedDate is never generated and may change after save. Its sentinel equals
            // default(DateTime), so an unset field holds that value rather than null.
            var ConsumedDate = runtimeEntityType.AddProperty(
                "ConsumedDate",
                typeof(global::System.DateTime),
                propertyInfo: typeof(global::PrineMex.Domain.Office365.Office365AssignedPlan).GetProperty("ConsumedDate", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Office365.Office365AssignedPlan).GetField("ConsumedDate", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
            ConsumedDate.AddAnnotation("Relational:ColumnName", "ConsumedDate");
            // None means SQL Server uses no identity or sequence for this column, and the value
            // always comes from the entity.
            ConsumedDate.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Stored through the auto-property backing field. This is the dependent column that
            // CreateForeignKey1 looks up by name, so renaming it here without updating that lookup
            // breaks the foreign key.
            var OrganizationId = runtimeEntityType.AddProperty(
                "OrganizationId",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Office365.Office365AssignedPlan).GetProperty("OrganizationId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Office365.Office365AssignedPlan).GetField("<OrganizationId>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                maxLength: 32);
            OrganizationId.AddAnnotation("Relational:ColumnName", "OrganizationId");
            OrganizationId.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // SkuPartNumber is a non-nullable int with sentinel 0.
            var SkuPartNumber = runtimeEntityType.AddProperty(
                "SkuPartNumber",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Office365.Office365AssignedPlan).GetProperty("SkuPartNumber", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Office365.Office365AssignedPlan).GetField("SkuPartNumber", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: 0);
            SkuPartNumber.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Reads and writes go through the _Sku_CapabilityStatus field, not an auto-property
            // backing field. A maxLength of 256 gives a bounded string column instead of an
            // unbounded one.
            var Sku_CapabilityStatus = runtimeEntityType.AddProperty(
                "Sku_CapabilityStatus",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Office365.Office365AssignedPlan).GetProperty("Sku_CapabilityStatus", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Office365.Office365AssignedPlan).GetField("_Sku_CapabilityStatus", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                maxLength: 256);
            Sku_CapabilityStatus.AddAnnotation("Relational:ColumnName", "Sku_CapabilityStatus");
            Sku_CapabilityStatus.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Stored through the auto-property backing field. This is the dependent column that
            // CreateForeignKey2 looks up by name and matches against the user key.
            var UserId = runtimeEntityType.AddProperty(
                "UserId",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.Office365.Office365AssignedPlan).GetProperty("UserId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Office365.Office365AssignedPlan).GetField("<UserId>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: new global::System.Guid("00000000-0000-0000-0000-000000000000"));
            UserId.AddAnnotation("Relational:ColumnName", "UserId");
            UserId.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Unlike UserId, this property passes nullable: true and no sentinel, so a null count
            // is stored as a NULL column value.
            var NumberOfUsers = runtimeEntityType.AddProperty(
                "NumberOfUsers",
                typeof(global::System.Nullable<int>),
                propertyInfo: typeof(global::PrineMex.Domain.Office365.Office365AssignedPlan).GetProperty("NumberOfUsers", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Office365.Office365AssignedPlan).GetField("<NumberOfUsers>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            NumberOfUsers.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // AssignedPlanId alone forms the key. Making it the primary key is what change
            // tracking uses to tell one plan row from another.
            var key = runtimeEntityType.AddKey(
                new[] { AssignedPlanId });
            runtimeEntityType.SetPrimaryKey(key);
            // This index covers the OrganizationId foreign key so that lookups and cascade deletes
            // by organization do not scan the table.
            var index0 = runtimeEntityType.AddIndex(
                new[] { OrganizationId });

            // This index covers the UserId foreign key, which serves the lookups by user.
            var index1 = runtimeEntityType.AddIndex(
                new[] { UserId });

            // The caller passes this same instance to both foreign key methods as
            // declaringEntityType and to CreateAnnotations.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links each plan to one organization through OrganizationId and the organization's Id
        /// key; unique: false lets many plans share one organization. The ! operators check nothing
        /// at run time, so the principal type must already have an Id property with a key, and
        /// Create must already have added OrganizationId.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // OrganizationId is the dependent column of this link, so its value must equal an
            // existing Id key on the organization side. Because the link is required
            // and cascades, deleting that organization also deletes every plan row that points at
            // it.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("OrganizationId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id")! })!,
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true,
                ownership: false,
                unique: false);

            // This exposes the organization's AssignedPlans list as the inverse of the
            // OrganizationId link. It is a List, so loaded plans are added to that collection on
            // the organization.
            var AssignedPlans = principalEntityType.AddNavigation("AssignedPlans",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::PrineMex.Domain.Office365.Office365AssignedPlan>),
                propertyInfo: typeof(global::PrineMex.Domain.Office365.Office365Organization).GetProperty("AssignedPlans", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Office365.Office365Organization).GetField("<AssignedPlans>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic));

            // The AssignedPlans navigation is attached to this key as a side effect, and only the
            // foreign key is returned to the caller.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Links plans to users through the user's AzureAdUserId key rather than an Id column, so
        /// that key must already exist on the principal type. The link is optional and no delete
        /// behavior is passed, so the cascade set in CreateForeignKey1 does not apply here.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey2(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // UserId is the dependent column of the user link and is matched against the
            // user's AzureAdUserId key. The link is optional.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("UserId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("AzureAdUserId")! })!,
                principalEntityType,
                required: false);

            // This exposes the user's AssignedPlans list as the inverse of the UserId link.
            // The navigation name matches the organization's list, but it sits on a different
            // principal type.
            var AssignedPlans = principalEntityType.AddNavigation("AssignedPlans",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::PrineMex.Domain.Office365.Office365AssignedPlan>),
                propertyInfo: typeof(global::PrineMex.Domain.Office365.Office365User).GetProperty("AssignedPlans", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Office365.Office365User).GetField("<AssignedPlans>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic));

            // Like CreateForeignKey1, this returns only the foreign key; the navigation stays
            // registered on the principal type.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Supplies the relational mapping, and runs on the entity type that Create returned.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // A null function name, SQL query, view name and view schema leave the entity mapped
            // only to the table below. It is not mapped to a database function, a raw query or a
            // view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Schema and table name together put the rows in dbo.Office365AssignedPlan.
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Office365AssignedPlan");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("UpdateChecked", false);
        }
    }
}
