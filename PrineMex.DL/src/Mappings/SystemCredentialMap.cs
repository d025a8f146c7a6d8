/*
 * Tells Entity Framework Core how to store SystemCredential entities in the dbo.Credentials table.
 * EF Core calls Configure with the entity's builder while it builds its model, and every call
 * there shapes the table: its key, column SQL types, nullability, lengths and two explicit column
 * names. Properties without HasColumnName map to a column of the same name by EF convention. The
 * class holds no state.
 */
using PrineMex.Domain;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings
{
    /// <summary>
    /// Maps the <see cref="SystemCredential"/> entity to the Credentials database table.
    /// Defines column names, data types, constraints, and primary key configuration.
    /// </summary>
    public class SystemCredentialMap : IEntityTypeConfiguration<SystemCredential>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemCredentialMap"/> class.
        /// </summary>
        public SystemCredentialMap()
        {
        }

        /// <summary>
        /// Configures the entity type, table name, column names, data types, lengths, 
        /// required fields, and keys for the SystemCredential entity.
        /// </summary>
        /// <param name="builder">The <see cref="EntityTypeBuilder{SystemCredential}"/> to configure.</param>
        public void Configure(EntityTypeBuilder<SystemCredential> builder)
        {
            // Both table and schema are fixed here, so queries and migrations target
            // dbo.Credentials whatever the default schema is.
            builder.ToTable("Credentials", "dbo");
            builder.HasKey(x => x.Id);
            
            // ValueGeneratedOnAdd makes EF leave Id to the database on insert and read the
            // generated value back afterwards.
            builder.Property(x => x.Id)
                .HasColumnName("ID")
                .IsRequired()
                .ValueGeneratedOnAdd();
            
            builder.Property(x => x.Name)
                .HasColumnName("Name")
                .HasColumnType("nvarchar(100)")
                .IsRequired()
                .HasMaxLength(100);

            // Optional, unlike Name and Password, so a null Username saves as NULL instead of
            // failing validation.
            builder.Property(x => x.Username)
                .HasColumnType("nvarchar(255)")
                .IsRequired(false)
                .HasMaxLength(255 * 2);
            
            builder.Property(x => x.Password)
                .HasColumnType("nvarchar(500)")
                .IsRequired()
                .HasMaxLength(500 * 2);

            builder.Property(x => x.AzureApplicationId)
                .HasColumnType("uniqueidentifier")
                .IsRequired(false);

            builder.Property(x => x.IntuneApplicationId)
                .HasColumnType("uniqueidentifier")
                .IsRequired(false);

            // With no column type given, the provider picks the SQL type from the property's CLR
            // type.
            builder.Property(x => x.Credtype)
                .IsRequired();
            
            builder.Property(x => x.Blank)
                .IsRequired();

            // A tinyint column holds only 0 to 255, so Flags must stay in that range.
            builder.Property(x => x.Flags)
                .HasColumnType("tinyint")
                .IsRequired();
            builder.Property(x => x.Password2)
                .HasColumnType("nvarchar(500)")
                .IsRequired(false)
                .HasMaxLength(500 * 2);
            
            // The property IsGlobalKey maps to the column GlobalKey, so renaming either side means
            // updating this name.
            builder.Property(x => x.IsGlobalKey)
                .HasColumnName("GlobalKey")
                .IsRequired();
            // nvarchar(max) and a length of int.MaxValue leave SshKey effectively unbounded.
            builder.Property(x => x.SshKey)
                .HasColumnType("nvarchar(max)")
                .IsRequired(false)
                .HasMaxLength(int.MaxValue);
            
            builder.Property(x => x.KeyHash)
                .IsRequired(false);
            
            builder.Property(x => x.ApiURL)
                .HasColumnType("nvarchar(150)")
                .IsRequired(false)
                .HasMaxLength(150);

            builder.Property(x => x.ApiKey)
                .HasColumnType("nvarchar(200)")
                .IsRequired(false)
                .HasMaxLength(200);

            builder.Property(x => x.JsonKey)
                .HasColumnType("nvarchar(max)")
                .IsRequired(false);

            builder.Property(x => x.SccmServer)
                .HasColumnType("nvarchar(256)")
                .IsRequired(false);

            builder.Property(x => x.Context)
                .HasColumnType("nvarchar(100)")
                .IsRequired(false)
                .HasMaxLength(100);

            builder.Property(x => x.CloudId)
                .HasColumnType("nvarchar(128)")
                .IsRequired(false)
                .HasMaxLength(128);

            builder.Property(x => x.KeyHashValid)
                .IsRequired();

            // SQL Server datetime rounds to about 3.33 milliseconds, so a LastChanged value read
            // back may differ slightly from the one saved.
            builder.Property(x => x.LastChanged)
                .HasColumnType("datetime")
                .IsRequired(false);

            builder.Property(x => x.SshSubType)
                .IsRequired(false);
        }
    }
}
