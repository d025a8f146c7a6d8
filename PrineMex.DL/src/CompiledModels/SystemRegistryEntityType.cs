/*
 * Registers runtime EF Core metadata for the SystemRegistry domain type in a compiled model.
 * Create adds the entity type to a RuntimeModel with five properties and one key, then returns it.
 * CreateAnnotations then attaches entity-level annotations to an entity type like the one Create
 * returns. Every metadata name, field name and annotation key comes from a p.apl call with an
 * integer argument rather than a literal, so the mapping matches the domain class only if those
 * calls yield its exact member names.
 */
using PrineMex.DL.Mappings;
#pragma warning disable 219, 612, 618
#nullable disable
namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Marks the class as EF Core infrastructure rather than part of the application's own API.
    /// </summary>
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class SystemRegistryEntityType
    {
        /// <summary>
        /// Unless instructed by EF team, no changes to this file should be required.
        /// 
        /// A Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType represents the mapping of a CLR type 'PrineMex.Domain.SystemRegistry' to database schema objects.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // propertyCount 5 and keyCount 1 match the five AddProperty calls and the single
            // AddKey call below, so adding or removing a property means updating these counts as
            // well.
            var runtimeEntityType = model.AddEntityType(p.apl(-2003375009), typeof(PrineMex.Domain.SystemRegistry), baseEntityType, propertyCount: 5, keyCount: 1);
            // Each property is bound by reflection to a public declared instance property and a
            // non-public declared backing field. This int is generated on add with sentinel 0, so
            // an entity whose value is still 0 is treated as unset. afterSaveBehavior Throw makes
            // any change to it after saving raise an error.
            var logTypeId = runtimeEntityType.AddProperty(p.apl(-2003375058), typeof(int), propertyInfo: typeof(PrineMex.Domain.SystemRegistry).GetProperty(p.apl(-2003375058), global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), fieldInfo: typeof(PrineMex.Domain.SystemRegistry).GetField(p.apl(-2003375070), global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd, afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw, sentinel: 0);
            // Pairs the generated int with the IdentityColumn strategy, while each of the other
            // four properties below is given None.
            logTypeId.AddAnnotation(p.apl(-2003548688), Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
            // The bool property uses sentinel false, which matches its default CLR value.
            var isLoggingActive = runtimeEntityType.AddProperty(p.apl(-2003549787), typeof(bool), propertyInfo: typeof(PrineMex.Domain.SystemRegistry).GetProperty(p.apl(-2003549787), global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), fieldInfo: typeof(PrineMex.Domain.SystemRegistry).GetField(p.apl(-2003549797), global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), sentinel: false);
            isLoggingActive.AddAnnotation(p.apl(-2003548688), Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            // The three string properties are nullable and capped at 1000, 200 and 50 characters
            // in that order. Each also gets the same extra annotation pair before its strategy
            // annotation.
            var table = runtimeEntityType.AddProperty(p.apl(-2003375097), typeof(string), propertyInfo: typeof(PrineMex.Domain.SystemRegistry).GetProperty(p.apl(-2003375097), global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), fieldInfo: typeof(PrineMex.Domain.SystemRegistry).GetField(p.apl(-2003375115), global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), nullable: true, maxLength: 1000);
            table.AddAnnotation(p.apl(-2003548924), p.apl(-2003549006));
            table.AddAnnotation(p.apl(-2003548688), Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            var value = runtimeEntityType.AddProperty(p.apl(-2003375148), typeof(string), propertyInfo: typeof(PrineMex.Domain.SystemRegistry).GetProperty(p.apl(-2003375148), global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), fieldInfo: typeof(PrineMex.Domain.SystemRegistry).GetField(p.apl(-2003375157), global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), nullable: true, maxLength: 200);
            value.AddAnnotation(p.apl(-2003548924), p.apl(-2003549006));
            value.AddAnnotation(p.apl(-2003548688), Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            var key = runtimeEntityType.AddProperty(p.apl(-2003375189), typeof(string), propertyInfo: typeof(PrineMex.Domain.SystemRegistry).GetProperty(p.apl(-2003375189), global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), fieldInfo: typeof(PrineMex.Domain.SystemRegistry).GetField(p.apl(-2003375207), global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), nullable: true, maxLength: 50);
            key.AddAnnotation(p.apl(-2003548924), p.apl(-2003549006));
            key.AddAnnotation(p.apl(-2003548688), Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            // The primary key is made of the int identity property alone, so none of the nullable
            // string properties take part in identifying a row.
            var key0 = runtimeEntityType.AddKey(new[] { logTypeId });
            runtimeEntityType.SetPrimaryKey(key0);
            return runtimeEntityType;
        }
        /// <summary>
        /// Unless instructed by EF team, no changes to this file should be required.
        /// 
        /// A Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType represents the mapping of a CLR type 'PrineMex.Domain.SystemRegistry' to database schema objects.
        /// </summary>
        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // Sets seven entity-level annotations: four have null values, one is false, and one
            // takes a string value. Their keys and that string all come from p.apl.
            runtimeEntityType.AddAnnotation(p.apl(-2003549074), null);
            runtimeEntityType.AddAnnotation(p.apl(-2003549108), p.apl(-2003549132));
            runtimeEntityType.AddAnnotation(p.apl(-2003549138), null);
            runtimeEntityType.AddAnnotation(p.apl(-2003549168), p.apl(-2003375240));
            runtimeEntityType.AddAnnotation(p.apl(-2003549216), null);
            runtimeEntityType.AddAnnotation(p.apl(-2003549238), null);
            runtimeEntityType.AddAnnotation(p.apl(-2003549266), false);
        }
    }
}
