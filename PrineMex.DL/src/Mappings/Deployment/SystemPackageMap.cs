/*
 * Maps the SystemPackage entity to the SYSTEMPACKAGES table for Entity Framework Core, which calls
 * Configure while it builds its model to fix column names, types, lengths and nullability.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain;


namespace PrineMex.DL.Mappings.Deployment
{
	public class SystemPackageMap : IEntityTypeConfiguration<SystemPackage>
	{
		public SystemPackageMap()
		{
		}

		public void Configure(EntityTypeBuilder<SystemPackage> builder)
		{
			builder.ToTable("SYSTEMPACKAGES");

			// Id is the primary key, and ValueGeneratedOnAdd tells EF Core that the database
			// supplies its value when a row is inserted.
			builder.HasKey(x => x.Id);

			builder.Property(x => x.Id)
				.HasColumnName("ID")
				.IsRequired()
				.ValueGeneratedOnAdd();

			builder.Property(x => x.PackageName)
				.HasColumnName("PACKAGENAME")
				.IsRequired()
				.HasColumnType("varchar")
				.HasMaxLength(255);

			// IsRequired(false) lets a column hold NULL, so Description may be left empty, unlike
			// PackageName.
			builder.Property(x => x.Description)
				.HasColumnName("DESCRIPTION")
				.IsRequired(false)
				.HasColumnType("varchar")
				.HasMaxLength(1000);

			builder.Property(x => x.Created)
				.HasColumnName("CREATED")
				.IsRequired()
				.HasColumnType("datetime");

			builder.Property(x => x.Lastchanged)
				.HasColumnName("LASTCHANGED")
				.IsRequired(false)
				.HasColumnType("datetime");

			builder.Property(x => x.Createdby)
				.HasColumnName("CREATEDBY")
				.IsRequired(false)
				.HasColumnType("varchar")
				.HasMaxLength(255);

			builder.Property(x => x.Changedby)
				.HasColumnName("CHANGEDBY")
				.IsRequired(false)
				.HasColumnType("varchar")
				.HasMaxLength(255);

			// No column type is given from here on, so the database provider picks each type from
			// the property's CLR type.
			builder.Property(x => x.Enabled)
				.HasColumnName("ENABLED")
				.IsRequired();

			// Both shutdown settings accept NULL, while Timeout, Rescan and RunMode below must
			// always hold a value.
			builder.Property(x => x.ShutdownOption)
				.HasColumnName("SHUTDOWNOPTION")
				.IsRequired(false);

			builder.Property(x => x.ShutdownTime)
				.HasColumnName("SHUTDOWNTIME")
				.IsRequired(false);

			builder.Property(x => x.Timeout)
				.HasColumnName("TIMEOUT")
				.IsRequired();

			builder.Property(x => x.Rescan)
				.HasColumnName("RESCAN")
				.IsRequired();

			builder.Property(x => x.RunMode)
				.HasColumnName("RUNMODE")
				.IsRequired();
		}
	}
}
