/*
 * Describes how the PackageStepCondition domain class maps to a SQL Server table, as runtime
 * Entity Framework Core metadata. Create registers the entity type on a RuntimeModel with seven
 * scalar properties and an integer primary key, then returns it. CreateAnnotations then attaches
 * table-level settings to a RuntimeEntityType, such as the one Create returns. The two static
 * methods share no state: everything they build lives on the model objects passed in.
 */
namespace PrineMex.DL.CompiledModels
{
   /// <summary>
   /// The attribute marks this type as part of Entity Framework Core's internal API surface rather
   /// than as ordinary application code.
   /// </summary>
   [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
   public class PackageStepConditionEntityType
   {
      public PackageStepConditionEntityType()
      {
      }
      
      /// <summary>
      /// Builds the entity type and returns it. baseEntityType is passed straight through, so a
      /// null default registers PackageStepCondition with no base type.
      /// </summary>
      public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
      {
         // The declared counts must agree with what follows. There are seven AddProperty calls
         // (Id, OnTrue, OnFalse, OnWaitTimeout, StepId, Condition, ConditionType) and one AddKey,
         // matching propertyCount 7 and keyCount 1. Adding or removing a mapped property means
         // updating propertyCount too.
         var runtimeEntityType = model.AddEntityType(
            "PrineMex.Domain.Deployment.PackageStepCondition",
            typeof(global::PrineMex.Domain.Deployment.PackageStepCondition),
            baseEntityType,
            sharedClrType: false,
            indexerPropertyInfo: null,
            propertyCount: 7,
            navigationCount: 0,
            complexPropertyCount: 0,
            foreignKeyCount: 0,
            keyCount: 1);
         // The key is generated by the database on insert. Sentinel 0 means an Id still equal to 0
         // is treated as unset, so the database supplies it. Throw means altering Id after it has
         // been saved raises an error. PreferField makes EF read and write the auto-property
         // backing field rather than going through the property accessors.
         var Id = runtimeEntityType.AddProperty(
            "Id",
            typeof(int),
            propertyInfo: typeof(global::PrineMex.Domain.Deployment.PackageStepCondition).GetProperty("Id", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.Deployment.PackageStepCondition).GetField("<Id>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
            sentinel: 0);
         // IdentityColumn maps Id to a SQL Server identity column. That is how the OnAdd value
         // generation above is carried out.
         Id.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
         
         // OnTrue is a nullable int, so the column accepts NULL. Like the other non-key
         // properties, it is explicitly marked with no value generation strategy.
         var OnTrue = runtimeEntityType.AddProperty(
            "OnTrue",
            typeof(int?),
            propertyInfo: typeof(global::PrineMex.Domain.Deployment.PackageStepCondition).GetProperty("OnTrue", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.Deployment.PackageStepCondition).GetField("<OnTrue>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true);
         OnTrue.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
         
         // Unlike OnTrue and OnWaitTimeout, OnFalse is a non-nullable int. Its sentinel of 0 is
         // the CLR default, so EF treats 0 as the property's unset value.
         var OnFalse = runtimeEntityType.AddProperty(
            "OnFalse",
            typeof(int),
            propertyInfo: typeof(global::PrineMex.Domain.Deployment.PackageStepCondition).GetProperty("OnFalse", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.Deployment.PackageStepCondition).GetField("<OnFalse>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            sentinel: 0);
         OnFalse.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
         
         // OnWaitTimeout mirrors OnTrue: it is an optional int with no value generation.
         var OnWaitTimeout = runtimeEntityType.AddProperty(
            "OnWaitTimeout",
            typeof(int?),
            propertyInfo: typeof(global::PrineMex.Domain.Deployment.PackageStepCondition).GetProperty("OnWaitTimeout", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.Deployment.PackageStepCondition).GetField("<OnWaitTimeout>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true);
         OnWaitTimeout.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
         
         // StepId is an optional string capped at 1000 characters. The relational provider uses
         // maxLength when sizing the column.
         var StepId = runtimeEntityType.AddProperty(
            "StepId",
            typeof(string),
            propertyInfo: typeof(global::PrineMex.Domain.Deployment.PackageStepCondition).GetProperty("StepId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.Deployment.PackageStepCondition).GetField("<StepId>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true,
            maxLength: 1000);
         // The ConstructorBinding annotation records, in order, the six constructor parameter
         // names shown here. This same list is repeated on each of the three string properties.
         StepId.AddAnnotation("ConstructorBinding", "[{\"ParameterName\":\"stepId\"},{\"ParameterName\":\"onTrue\"},{\"ParameterName\":\"onFalse\"},{\"ParameterName\":\"onWaitTimeout\"},{\"ParameterName\":\"onWaitTimeoutTime\"},{\"ParameterName\":\"onError\"}]");
         StepId.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
         
         // Condition follows the same pattern as StepId: a nullable string limited to 1000
         // characters, read and written through its backing field.
         var Condition = runtimeEntityType.AddProperty(
            "Condition",
            typeof(string),
            propertyInfo: typeof(global::PrineMex.Domain.Deployment.PackageStepCondition).GetProperty("Condition", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.Deployment.PackageStepCondition).GetField("<Condition>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true,
            maxLength: 1000);
         Condition.AddAnnotation("ConstructorBinding", "[{\"ParameterName\":\"stepId\"},{\"ParameterName\":\"onTrue\"},{\"ParameterName\":\"onFalse\"},{\"ParameterName\":\"onWaitTimeout\"},{\"ParameterName\":\"onWaitTimeoutTime\"},{\"ParameterName\":\"onError\"}]");
         Condition.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
         
         // ConditionType is the last of the three nullable, 1000-character string properties. It
         // carries the same constructor binding list.
         var ConditionType = runtimeEntityType.AddProperty(
            "ConditionType",
            typeof(string),
            propertyInfo: typeof(global::PrineMex.Domain.Deployment.PackageStepCondition).GetProperty("ConditionType", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.Deployment.PackageStepCondition).GetField("<ConditionType>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true,
            maxLength: 1000);
         ConditionType.AddAnnotation("ConstructorBinding", "[{\"ParameterName\":\"stepId\"},{\"ParameterName\":\"onTrue\"},{\"ParameterName\":\"onFalse\"},{\"ParameterName\":\"onWaitTimeout\"},{\"ParameterName\":\"onWaitTimeoutTime\"},{\"ParameterName\":\"onError\"}]");
         ConditionType.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
         
         // Id is the only member of the key, and it becomes the primary key. The key uses the
         // property object returned earlier, so Id must be added before this call.
         var key = runtimeEntityType.AddKey(
            new[] { Id });
         runtimeEntityType.SetPrimaryKey(key);
         return runtimeEntityType;
      }
      
      /// <summary>
      /// Applies entity-level annotations. It does not add properties or keys, so it relies on
      /// those having been defined separately.
      /// </summary>
      public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
      {
         // A null Constructor annotation means no specific constructor binding is recorded at the
         // entity level.
         runtimeEntityType.AddAnnotation("Constructor", null);
         // The discriminator annotations are set to null, so no discriminator column or value is
         // recorded for this type.
         runtimeEntityType.AddAnnotation("DiscriminatorMappingComplete", null);
         runtimeEntityType.AddAnnotation("DiscriminatorValue", null);
         runtimeEntityType.AddAnnotation("DiscriminatorProperty", null);
         // Together with the schema annotation below, this maps the entity to the table
         // dbo.PackageStepCondition.
         runtimeEntityType.AddAnnotation("Relational:TableName", "PackageStepCondition");
         runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
         // Sequences is set to false, so no database sequences are attached to this entity type.
         runtimeEntityType.AddAnnotation("Relational:Sequences", false);
      }
   }
}
