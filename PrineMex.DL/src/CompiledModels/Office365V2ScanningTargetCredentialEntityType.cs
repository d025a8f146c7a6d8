/*
 * Builds the EF Core runtime metadata for the Office365V2ScanningTargetCredential entity: five
 * columns, a primary key, two indexes, two required cascading foreign keys and entity-level
 * annotations. Create registers the entity type and its scalar properties on the given
 * RuntimeModel and returns it. The other three methods take that returned RuntimeEntityType as
 * input. The foreign-key methods look up each principal's existing key, so they only work after
 * the principal types have been created with their keys. Every property and dependent-side
 * navigation binds by reflection to members declared on the generic base
 * ScanningTargetCredential<Office365V2ScanningTarget>.
 */
using PrineMex.DL.Mappings;
#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Sets up one entity type through static methods only and holds no state between calls. The
    /// model owns everything these methods add, so each method runs once per model.
    /// </summary>
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class Office365V2ScanningTargetCredentialEntityType
    {
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The counts pre-size the entity's collections and match what the methods below add.
            // That is 5 properties, 1 key and 2 unnamed indexes in Create, and 2 foreign keys with
            // 2 dependent-side navigations in the CreateForeignKey methods. Adding a member means
            // raising the matching count.
            var runtimeEntityType = model.AddEntityType(
                p.apl(-2003402784),
                typeof(global::PrineMex.Domain.ScanningTargetCredentials.Office365V2ScanningTargetCredential),
                baseEntityType,
                propertyCount: 5,
                navigationCount: 2,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);

            // The reflection lookups use DeclaredOnly on the closed generic base type. Moving the
            // property or its backing field to another class in the hierarchy would make
            // GetProperty or GetField return null there. The property name string serves as both
            // the EF property name and the CLR property name. A separate string names the backing
            // field.
            var iD = runtimeEntityType.AddProperty(
                p.apl(-2003548602),
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.ScanningTargetCredentials.ScanningTargetCredential<global::PrineMex.Domain.ScanningTargets.Office365V2ScanningTarget>).GetProperty(p.apl(-2003548602), global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargetCredentials.ScanningTargetCredential<global::PrineMex.Domain.ScanningTargets.Office365V2ScanningTarget>).GetField(p.apl(-2003548609), global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            iD.AddAnnotation(p.apl(-2003548639), p.apl(-2003505287));
            // IdentityColumn makes SQL Server produce the key. This fits the OnAdd generation
            // declared above.
            iD.AddAnnotation(p.apl(-2003548688), global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // The only nullable column. With a sentinel of null, an unset name stays null. It is
            // capped at 128 characters, so longer values no longer fit the mapped column.
            var credentialName = runtimeEntityType.AddProperty(
                p.apl(-2003549640),
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.ScanningTargetCredentials.ScanningTargetCredential<global::PrineMex.Domain.ScanningTargets.Office365V2ScanningTarget>).GetProperty(p.apl(-2003549640), global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargetCredentials.ScanningTargetCredential<global::PrineMex.Domain.ScanningTargets.Office365V2ScanningTarget>).GetField(p.apl(-2003549650), global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 128,
                sentinel: null);
            credentialName.AddAnnotation(p.apl(-2003548639), p.apl(-2003549640));
            credentialName.AddAnnotation(p.apl(-2003548924), p.apl(-2003549006));
            // A strategy of None means the database generates nothing for this column. This holds
            // for each non-key column here, and the application must supply those values.
            credentialName.AddAnnotation(p.apl(-2003548688), global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // These three int columns have no value generation. Their sentinel of 0 is the unset
            // value, so a row saved with 0 carries 0 unless a relationship fills it in.
            var scanningTargetID = runtimeEntityType.AddProperty(
                p.apl(-2003516689),
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.ScanningTargetCredentials.ScanningTargetCredential<global::PrineMex.Domain.ScanningTargets.Office365V2ScanningTarget>).GetProperty(p.apl(-2003516689), global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargetCredentials.ScanningTargetCredential<global::PrineMex.Domain.ScanningTargets.Office365V2ScanningTarget>).GetField(p.apl(-2003516708), global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: 0);
            scanningTargetID.AddAnnotation(p.apl(-2003548639), p.apl(-2003516689));
            scanningTargetID.AddAnnotation(p.apl(-2003548688), global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var credentialID = runtimeEntityType.AddProperty(
                p.apl(-2003516734),
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.ScanningTargetCredentials.ScanningTargetCredential<global::PrineMex.Domain.ScanningTargets.Office365V2ScanningTarget>).GetProperty(p.apl(-2003516734), global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargetCredentials.ScanningTargetCredential<global::PrineMex.Domain.ScanningTargets.Office365V2ScanningTarget>).GetField(p.apl(-2003516751), global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: 0);
            credentialID.AddAnnotation(p.apl(-2003548639), p.apl(-2003516734));
            credentialID.AddAnnotation(p.apl(-2003548688), global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var domainID = runtimeEntityType.AddProperty(
                p.apl(-2003516783),
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.ScanningTargetCredentials.ScanningTargetCredential<global::PrineMex.Domain.ScanningTargets.Office365V2ScanningTarget>).GetProperty(p.apl(-2003516783), global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargetCredentials.ScanningTargetCredential<global::PrineMex.Domain.ScanningTargets.Office365V2ScanningTarget>).GetField(p.apl(-2003516808), global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: 0);
            domainID.AddAnnotation(p.apl(-2003548639), p.apl(-2003516783));
            domainID.AddAnnotation(p.apl(-2003548688), global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var key = runtimeEntityType.AddKey(
                new[] { iD });
            // ID is the sole and primary key. The foreign-key methods look up keys on other entity
            // types in the same way, by finding a property and then a key over it.
            runtimeEntityType.SetPrimaryKey(key);

            // Two indexes cover the two properties that the foreign-key methods use as dependent
            // columns. credentialID gets neither an index nor a foreign key in this type.
            var index = runtimeEntityType.AddIndex(
                new[] { scanningTargetID });

            var index0 = runtimeEntityType.AddIndex(
                new[] { domainID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Adds a required relationship from a column of this entity to the key of
        /// principalEntityType. The principal property is found by the same name string as this
        /// type's own ID property. FindKey only finds a key that the principal's Create has already
        /// added, which is why this runs after every Create.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty(p.apl(-2003516689)) },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty(p.apl(-2003548602)) }),
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true);

            // The navigation is added only on this dependent side and is typed as
            // SystemCredential. No inverse collection is added on the principal, so the
            // relationship can be traversed only from the credential.
            var systemCredential = declaringEntityType.AddNavigation(p.apl(-2003516865),
                runtimeForeignKey,
                onDependent: true,
                typeof(global::PrineMex.Domain.SystemCredential),
                propertyInfo: typeof(global::PrineMex.Domain.ScanningTargetCredentials.ScanningTargetCredential<global::PrineMex.Domain.ScanningTargets.Office365V2ScanningTarget>).GetProperty(p.apl(-2003516865), global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargetCredentials.ScanningTargetCredential<global::PrineMex.Domain.ScanningTargets.Office365V2ScanningTarget>).GetField(p.apl(-2003516888), global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Works like CreateForeignKey1 but on another dependent column. It also wires navigations
        /// on both ends.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey2(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty(p.apl(-2003516783)) },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty(p.apl(-2003548602)) }),
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true);

            // This is the dependent-side reference to the owning Office365V2ScanningTarget, bound
            // to members of the generic base.
            var office365V2ScanningTarget = declaringEntityType.AddNavigation(p.apl(-2003516918),
                runtimeForeignKey,
                onDependent: true,
                typeof(global::PrineMex.Domain.ScanningTargets.Office365V2ScanningTarget),
                propertyInfo: typeof(global::PrineMex.Domain.ScanningTargetCredentials.ScanningTargetCredential<global::PrineMex.Domain.ScanningTargets.Office365V2ScanningTarget>).GetProperty(p.apl(-2003516918), global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargetCredentials.ScanningTargetCredential<global::PrineMex.Domain.ScanningTargets.Office365V2ScanningTarget>).GetField(p.apl(-2003516937), global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly));

            // This inverse collection is added to the principal with onDependent: false. Unlike
            // the credential-side members, its reflection lookups run against
            // Office365V2ScanningTarget itself. That type must therefore declare this List
            // property and backing field directly.
            var office365V2ScanningTargetCredentials = principalEntityType.AddNavigation(p.apl(-2003402874),
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::PrineMex.Domain.ScanningTargetCredentials.Office365V2ScanningTargetCredential>),
                propertyInfo: typeof(global::PrineMex.Domain.ScanningTargets.Office365V2ScanningTarget).GetProperty(p.apl(-2003402874), global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargets.Office365V2ScanningTarget).GetField(p.apl(-2003402919), global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Attaches entity-level annotations after the structure is built. Seven key/value pairs
        /// are stored: four with null values, two with strings and one with false.
        /// </summary>
        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation(p.apl(-2003549074), null);
            runtimeEntityType.AddAnnotation(p.apl(-2003549108), p.apl(-2003549132));
            runtimeEntityType.AddAnnotation(p.apl(-2003549138), null);
            runtimeEntityType.AddAnnotation(p.apl(-2003549168), p.apl(-2003402979));
            runtimeEntityType.AddAnnotation(p.apl(-2003549216), null);
            runtimeEntityType.AddAnnotation(p.apl(-2003549238), null);
            runtimeEntityType.AddAnnotation(p.apl(-2003549266), false);
        }
    }
}
