/*
 * Maps the AzureAdGroup entity to a SQL table for Entity Framework Core. Configure sets the table
 * and schema from shared constants, makes Id the key in a column named "ID", and gives each other
 * property its column type and whether it may be null.
 */
using PrineMex.Domain.AzureAd;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;


namespace PrineMex.DL.Mappings.AzureAd
{
    public class AzureAdGroupMap : IEntityTypeConfiguration<AzureAdGroup>
    {
        public AzureAdGroupMap() : base()
        {
            
        }

        public void Configure(EntityTypeBuilder<AzureAdGroup> builder)
        {
            // Both the table name and the schema come from Constants, so renaming either there
            // moves this table.
            builder.ToTable(Constants.AzureAd.GroupsTableName, Constants.SchemaNames.Utilities);
            builder.HasKey(x => x.Id);
            builder.Property(x => x.Id).HasColumnName("ID").IsRequired();
            // AzureId is the only non-key column marked required; all later properties accept
            // NULL.
            builder.Property(x => x.AzureId).HasColumnType("uniqueidentifier").IsRequired();
            // SQL Server datetime cannot store dates before 1753 and rounds to about 3 ms.
            builder.Property(x => x.CreatedDateTime).HasColumnType("datetime").IsRequired(false);
            builder.Property(x => x.DeletedDateTime).HasColumnType("datetime").IsRequired(false);
            // The explicit nvarchar(max) type decides the created column, so the 500 limit lives
            // in the model rather than in the database column.
            builder.Property(x => x.Description).HasColumnType("nvarchar(max)").IsRequired(false).HasMaxLength(500);
            builder.Property(x => x.DisplayName).HasColumnType("nvarchar(max)").IsRequired(false).HasMaxLength(500);
            builder.Property(x => x.ExpirationDateTime).HasColumnType("datetime").IsRequired(false);
            builder.Property(x => x.Mail).HasColumnType("nvarchar(max)").IsRequired(false).HasMaxLength(500);
            // With no column type given, the provider's default mapping for the property's type is
            // used.
            builder.Property(x => x.MailEnabled).IsRequired(false);
            builder.Property(x => x.MailNickname).HasColumnType("nvarchar(max)").IsRequired(false).HasMaxLength(500);
            builder.Property(x => x.OnPremisesDomainName).HasColumnType("nvarchar(max)").IsRequired(false).HasMaxLength(500);
            builder.Property(x => x.OnPremisesLastSyncDateTime).HasColumnType("datetime").IsRequired(false);
            builder.Property(x => x.OnPremisesNetBiosName).HasColumnType("nvarchar(max)").IsRequired(false).HasMaxLength(500);
            builder.Property(x => x.OnPremisesSamAccountName).HasColumnType("nvarchar(max)").IsRequired(false).HasMaxLength(500);
            builder.Property(x => x.OnPremisesSecurityIdentifier).HasColumnType("nvarchar(max)").IsRequired(false).HasMaxLength(500);
            builder.Property(x => x.OnPremisesSyncEnabled).IsRequired(false);
            // ProxyAddresses gets a larger 4000 limit than the other text properties.
            builder.Property(x => x.ProxyAddresses).HasColumnType("nvarchar(max)").IsRequired(false).HasMaxLength(4000);
            builder.Property(x => x.RenewedDateTime).HasColumnType("datetime").IsRequired(false);
            builder.Property(x => x.SecurityEnabled).IsRequired(false);
            builder.Property(x => x.SecurityIdentifier).HasColumnType("nvarchar(max)").IsRequired(false).HasMaxLength(500);
            // Visibility has the tightest limit, 50.
            builder.Property(x => x.Visibility).HasColumnType("nvarchar(max)").IsRequired(false).HasMaxLength(50);
        }
    }
}
