/*
 * Maps module key/value rows to their table for EF Core, linking each row to a module through
 * ModuleId and giving it an Id that is generated on insert.
 */
namespace PrineMex.DL.Mappings.OT;

#region Using directives
using PrineMex.Domain.OT;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
#endregion


/// <summary>
/// EF Core mapping configuration for the OT module extended information entity.
/// </summary>
public class OTModuleExtendedInformationMapping : IEntityTypeConfiguration<ModuleExtendedInformation>
{
    /// <summary>
    /// Constructor
    /// </summary>
    public OTModuleExtendedInformationMapping()
    {
    }


    /// <summary>
    /// Configure method
    /// </summary>
    /// <param name="builder"></param>
    public void Configure(EntityTypeBuilder<ModuleExtendedInformation> builder)
    {
        // Table name and schema both come from shared constants, so changing either constant moves
        // every query for this entity.
        builder.ToTable(CiString.OTModuleExtendedInformationTableName, CiString.DbOwner);

        builder.HasKey(x => x.Id);

        // ValueGeneratedOnAdd tells EF Core that the Id is produced when a new row is added.
        builder.Property(x => x.Id)
            .IsRequired(true).ValueGeneratedOnAdd();

        builder.Property(x => x.ModuleId)
            .HasColumnType(CiString.GuidType).IsRequired(true);

        // Key is required and capped at 100 characters; Value has the same cap but may be null, so
        // a key can be stored without a value.
        builder.Property(x => x.Key)
            .HasColumnType(CiString.Varchar).HasMaxLength(100).IsRequired(true);

        builder.Property(x => x.Value)
            .HasColumnType(CiString.Varchar).HasMaxLength(100).IsRequired(false);
    }
}
