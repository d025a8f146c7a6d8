/*
 * Builds Entity Framework Core's runtime metadata for the CloudPrerequisitesReason entity so the
 * model does not have to be built by conventions at startup. Create registers the type, its four
 * mapped properties, the Id primary key and an index on CheckId. CreateForeignKey1 then ties
 * CheckId to a key on the check type, with cascade delete and a navigation on each side. It looks
 * properties up by name with FindProperty, so Create must already have run for both types.
 * CreateAnnotations adds the table mapping on its own.
 */
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.SqlServer.Infrastructure.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Query;
using Microsoft.EntityFrameworkCore.Update.Internal;
using Microsoft.EntityFrameworkCore.Internal;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Metadata.Conventions.Infrastructure;
using Microsoft.EntityFrameworkCore.Query.Internal;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// The attribute marks the class as part of EF Core's internal surface rather than application
    /// API.
    /// </summary>
    [EntityFrameworkInternal]
    public class CloudPrerequisitesReasonEntityType
    {
        /// <summary>
        /// A null baseEntityType registers the type with no inheritance parent.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts size the type's collections up front and match what is added below: Id,
            // CheckId, ResultId and message make four properties, CheckResult is the one
            // navigation, and there is one key, one foreign key and one unnamed index.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Lec.CloudPrerequisitesReason",
                typeof(global::PrineMex.Domain.Lec.CloudPrerequisitesReason),
                baseEntityType,
                propertyCount: 4,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // PreferField makes EF read and write the _id field directly rather than going through
            // the property. With sentinel 0 and OnAdd, an Id of 0 counts as unset, so the database
            // supplies it. Throw makes SaveChanges fail if an Id is changed after the row has been
            // saved.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Lec.CloudPrerequisitesReason).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Lec.CloudPrerequisitesReason).GetField("_id", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // As an identity column, Id gets its value from SQL Server on insert. For example, a
            // new reason added with Id 0 is written without an Id and then takes the value the
            // table assigns.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // CheckId has no value generation, so the entity's own value is written. It is the
            // dependent column of the foreign key set in CreateForeignKey1.
            var checkid = runtimeEntityType.AddProperty(
                "CheckId",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Lec.CloudPrerequisitesReason).GetProperty("CheckId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Lec.CloudPrerequisitesReason).GetField("_checkid", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            // None keeps SQL Server from treating this int as an identity; its value always comes
            // from the parent check.
            checkid.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The reflection lookups are case-sensitive, so "ResultId" and "_ResultId" must match
            // the entity class exactly. ResultId is a plain int column and belongs to no key or
            // index here.
            var ResultId = runtimeEntityType.AddProperty(
                "ResultId",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Lec.CloudPrerequisitesReason).GetProperty("ResultId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Lec.CloudPrerequisitesReason).GetField("_ResultId", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            ResultId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // maxLength 500 agrees with the varchar(500) column below, so the model and the column
            // limit the same length.
            var message = runtimeEntityType.AddProperty(
                "message",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Lec.CloudPrerequisitesReason).GetProperty("message", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Lec.CloudPrerequisitesReason).GetField("_message", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 500);
            // varchar stores non-Unicode text, unlike nvarchar.
            message.AddAnnotation("Relational:ColumnType", "varchar(500)");
            message.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key covers Id alone. It is the single key that keyCount counted.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // This index on CheckId backs the foreign key, so loading the reasons of one check
            // does not scan the whole table.
            var index = runtimeEntityType.AddIndex(
                new[] { checkid });

            return runtimeEntityType;
        }

        /// <summary>
        /// declaringEntityType is the reason type and principalEntityType is the check type. With
        /// Cascade and required set, deleting a check deletes its reasons, and a reason cannot be
        /// saved without a check.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The principal key is looked up by a property named CheckId on the check type, so
            // that type must keep a key on exactly that property; FindKey returning null here
            // makes AddForeignKey fail at model build time.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("CheckId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("CheckId")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // onDependent true puts this reference on the reason side, pointing to one
            // CloudPrerequisitesCheck through the _CheckResult field.
            var CheckResult = declaringEntityType.AddNavigation("CheckResult",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::PrineMex.Domain.Lec.CloudPrerequisitesCheck),
                propertyInfo: typeof(global::PrineMex.Domain.Lec.CloudPrerequisitesReason).GetProperty("CheckResult", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Lec.CloudPrerequisitesReason).GetField("_CheckResult", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField);

            // This is the inverse side of the same foreign key, so the check's Reasons list and
            // each reason's CheckResult describe one relationship, not two.
            var Reasons = principalEntityType.AddNavigation("Reasons",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::PrineMex.Domain.Lec.CloudPrerequisitesReason>),
                propertyInfo: typeof(global::PrineMex.Domain.Lec.CloudPrerequisitesCheck).GetProperty("Reasons", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Lec.CloudPrerequisitesCheck).GetField("<Reasons>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField);
            // The returned foreign key carries both navigations added above.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Adds the relational mapping annotations. They are kept apart from Create so the caller
        /// chooses when they are applied.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null function, schema, query and view mean the type maps only to the table below in
            // the default schema.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // Rows are stored in the CloudPrerequisitesReason table.
            runtimeEntityType.AddAnnotation("Relational:TableName", "CloudPrerequisitesReason");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False keeps this table under migrations, so changes here must be matched by a
            // migration.
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
