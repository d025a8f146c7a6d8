/*
 * Builds Entity Framework Core runtime metadata that maps the AdUser class to the SQL Server table
 * dbo.User. Create adds the entity type to the given RuntimeModel, gives it five properties, each
 * bound to its public property and auto-property backing field, and sets a primary key on Sid.
 * CreateAnnotations then adds table-level relational settings to the entity type that Create
 * returned, so it can only run after Create.
 */
namespace PrineMex.DL.CompiledModels
{
  [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
  public class AdUserEntityType
  {
    public AdUserEntityType()
    {
    }

    public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
    {
      // The capacities here match what follows: five AddProperty calls and one AddKey call.
      var runtimeEntityType = model.AddEntityType(
          "PrineMex.Domain.ActiveDirectory.AdUser",
          typeof(PrineMex.Domain.ActiveDirectory.AdUser),
          baseEntityType,
          propertyCount: 5,
          namedIndexCount: 0,
          keyCount: 1);

      // Sid is an identity column that gets its value on insert. Its sentinel is 0, so an entity
      // whose Sid is still 0 counts as having no key yet, and the database assigns one. Because
      // afterSaveBehavior is Throw, changing Sid after the entity has been saved raises an
      // exception.
      var sid = runtimeEntityType.AddProperty(
          "Sid",
          typeof(int),
          propertyInfo: typeof(PrineMex.Domain.ActiveDirectory.AdUser).GetProperty("Sid", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
          fieldInfo: typeof(PrineMex.Domain.ActiveDirectory.AdUser).GetField("<Sid>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
          valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
          afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
          sentinel: 0);
      sid.AddAnnotation("Relational:ColumnName", "Sid");
      sid.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

      // SID differs from Sid only in letter case. It is a nullable int with no column-name
      // annotation, unlike the other four properties.
      var sID = runtimeEntityType.AddProperty(
          "SID",
          typeof(int?),
          propertyInfo: typeof(PrineMex.Domain.ActiveDirectory.AdUser).GetProperty("SID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
          fieldInfo: typeof(PrineMex.Domain.ActiveDirectory.AdUser).GetField("<SID>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
          nullable: true);
      sID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

      // The sentinel is default(DateTime). WeId has no value generation, so the sentinel never
      // causes a value to be supplied for it.
      var weId = runtimeEntityType.AddProperty(
          "WeId",
          typeof(System.DateTime),
          propertyInfo: typeof(PrineMex.Domain.ActiveDirectory.AdUser).GetProperty("WeId", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
          fieldInfo: typeof(PrineMex.Domain.ActiveDirectory.AdUser).GetField("<WeId>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
          sentinel: new System.DateTime(1, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Unspecified));
      weId.AddAnnotation("Relational:ColumnName", "WeId");
      weId.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

      // maxLength 150 caps the string length EF uses for this property's column.
      var samAccountName = runtimeEntityType.AddProperty(
          "SamAccountName",
          typeof(string),
          propertyInfo: typeof(PrineMex.Domain.ActiveDirectory.AdUser).GetProperty("SamAccountName", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
          fieldInfo: typeof(PrineMex.Domain.ActiveDirectory.AdUser).GetField("<SamAccountName>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
          maxLength: 150);
      samAccountName.AddAnnotation("Relational:ColumnName", "SamAccountName");
      samAccountName.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

      var userName = runtimeEntityType.AddProperty(
          "Username",
          typeof(string),
          propertyInfo: typeof(PrineMex.Domain.ActiveDirectory.AdUser).GetProperty("Username", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
          fieldInfo: typeof(PrineMex.Domain.ActiveDirectory.AdUser).GetField("<Username>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
          maxLength: 150);
      // The property is named Username, but its column name is written with a capital N. Changing
      // either spelling changes which column is read and written.
      userName.AddAnnotation("Relational:ColumnName", "UserName");
      userName.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

      // The key holds the single property Sid and becomes the primary key used for identity
      // tracking and updates.
      var adUserKey = runtimeEntityType.AddKey(
          new[] { sid });
      runtimeEntityType.SetPrimaryKey(adUserKey);

      return runtimeEntityType;
    }

    /// <summary>
    /// The null function, SQL query and view annotations, together with a table name and schema,
    /// map the entity to the table dbo.User. Setting IsTableExcludedFromMigrations to false leaves
    /// that table under migrations.
    /// </summary>
    public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
    {
      runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
      runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
      runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
      runtimeEntityType.AddAnnotation("Relational:TableName", "User");
      runtimeEntityType.AddAnnotation("Relational:ViewName", null);
      runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
      runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
    }
  }
}
