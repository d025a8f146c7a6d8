/*
 * Maps the AzureAdUser entity onto a SQL Server table for Entity Framework Core. Configure
 * receives the entity's builder and names the table and the schema returned by
 * LsModule.Core.GetSchemaName(). It then makes Id the primary key and sets each mapped property's
 * column type, length and nullability. Text columns get explicit nvarchar sizes and timestamps get
 * datetime2(3). Only Id, AzureId, AccountEnabled and LastChanged are required; every other column
 * allows NULL.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

using PrineMex.Domain.AzureAd;
using PrineMex.DL.Extensions;

namespace PrineMex.DL.Mappings.AzureAd
{
    /// <summary>
    /// Keeps the table shape outside the DbContext. A change to any column here changes the EF
    /// model, so the database schema has to be changed to match before the new model runs against
    /// it.
    /// </summary>
    public class AzureAdUserMap : IEntityTypeConfiguration<AzureAdUser>
    {
        /// <summary>
        /// The public parameterless constructor lets the class be created by reflection, for
        /// example when configurations are found across an assembly with
        /// ApplyConfigurationsFromAssembly.
        /// </summary>
        public AzureAdUserMap()
        {
        }

        /// <summary>
        /// EF Core calls this while it builds the model. Fluent calls on a property add facets to
        /// the same builder, and a later setting for the same facet replaces an earlier one.
        /// </summary>
        public void Configure(EntityTypeBuilder<AzureAdUser> builder)
        {
            // Table & Column Mappings
            builder.ToTable("AzureAdUser", LsModule.Core.GetSchemaName());
            
            // Id is the only key column. EF Core tracks and matches entities by it, so one context
            // cannot track two instances with the same Id at once.
            builder.HasKey(t => t.Id);
            
            // Properties
            builder.Property(t => t.Id)
                .HasColumnName("Id")
                .IsRequired();

            // The object id is a required GUID column but not the key. No unique index is declared
            // here, so this mapping alone does not stop two rows from sharing an AzureId.
            builder.Property(t => t.AzureId)
                .HasColumnType("uniqueidentifier")
                .IsRequired();
                
            // No column type is given, so the provider's default for the property's CLR type is
            // used. Nothing but the required flag is set.
            builder.Property(t => t.AccountEnabled)
                .IsRequired();
            
            // Stored as a single nvarchar(500) column. HasMaxLength repeats the size in the
            // explicit column type, so keep both values equal when either changes. Otherwise EF's
            // length metadata and the real column disagree.
            builder.Property(t => t.BusinessPhones)
                .HasColumnType("nvarchar(500)")
                .IsRequired(false)
                .HasMaxLength(500);
                
            // datetime2(3) keeps milliseconds. Finer ticks on a written value are not kept, so a
            // value read back can differ from the one saved; 12:00:00.1234567 comes back with only
            // three fractional digits.
            builder.Property(t => t.CreatedDateTime)
                .HasColumnType("datetime2(3)")
                .IsRequired(false);
                
            builder.Property(t => t.City)
                .HasColumnType("nvarchar(500)")
                .IsRequired(false)
                .HasMaxLength(500);
                
            builder.Property(t => t.CompanyName)
                .HasColumnType("nvarchar(500)")
                .IsRequired(false)
                .HasMaxLength(500);
                
            // Country is narrower than most text columns, at 100 characters instead of 500.
            builder.Property(t => t.Country)
                .HasColumnType("nvarchar(100)")
                .IsRequired(false)
                .HasMaxLength(100);
                
            builder.Property(t => t.DeletedDateTime)
                .HasColumnType("datetime2(3)")
                .IsRequired(false);
                
            builder.Property(t => t.Department)
                .HasColumnType("nvarchar(500)")
                .IsRequired(false)
                .HasMaxLength(500);
                
            builder.Property(t => t.DisplayName)
                .HasColumnType("nvarchar(500)")
                .IsRequired(false)
                .HasMaxLength(500);
                
            builder.Property(t => t.EmployeeId)
                .HasColumnType("nvarchar(500)")
                .IsRequired(false)
                .HasMaxLength(500);
                
            builder.Property(t => t.EmployeeType)
                .HasColumnType("nvarchar(500)")
                .IsRequired(false)
                .HasMaxLength(500);
                
            // FaxNumber, MobilePhone and PostalCode are the only columns sized at nvarchar(50).
            builder.Property(t => t.FaxNumber)
                .HasColumnType("nvarchar(50)")
                .IsRequired(false)
                .HasMaxLength(50);
                
            builder.Property(t => t.GivenName)
                .HasColumnType("nvarchar(500)")
                .IsRequired(false)
                .HasMaxLength(500);
                
            builder.Property(t => t.ImAddresses)
                .HasColumnType("nvarchar(500)")
                .IsRequired(false)
                .HasMaxLength(500);
                
            builder.Property(t => t.JobTitle)
                .HasColumnType("nvarchar(500)")
                .IsRequired(false)
                .HasMaxLength(500);
                
            // LastChanged is the only timestamp marked required. A row cannot be saved without it,
            // while the other five timestamps accept NULL.
            builder.Property(t => t.LastChanged)
                .HasColumnType("datetime2(3)")
                .IsRequired();
                
            builder.Property(t => t.LastPasswordChangeDateTime)
                .HasColumnType("datetime2(3)")
                .IsRequired(false);
                
            builder.Property(t => t.LastLogon)
                .HasColumnType("datetime2(3)")
                .IsRequired(false);
                
            builder.Property(t => t.Mail)
                .HasColumnType("nvarchar(500)")
                .IsRequired(false)
                .HasMaxLength(500);
                
            builder.Property(t => t.ManagerUpn)
                .HasColumnType("nvarchar(500)")
                .IsRequired(false)
                .HasMaxLength(500);
                
            builder.Property(t => t.MobilePhone)
                .HasColumnType("nvarchar(50)")
                .IsRequired(false)
                .HasMaxLength(50);
                
            builder.Property(t => t.OfficeLocation)
                .HasColumnType("nvarchar(500)")
                .IsRequired(false)
                .HasMaxLength(500);
                
            builder.Property(t => t.OnPremisesDomainName)
                .HasColumnType("nvarchar(500)")
                .IsRequired(false)
                .HasMaxLength(500);

            builder.Property(t => t.OnPremisesOu)
                .HasColumnType("nvarchar(500)")
                .IsRequired(false)
                .HasMaxLength(500);
                
            builder.Property(t => t.OnPremisesLastSyncDateTime)
                .HasColumnType("datetime2(3)")
                .IsRequired(false);
                
            builder.Property(t => t.OnPremisesDistinguishedName)
                .HasColumnType("nvarchar(500)")
                .IsRequired(false)
                .HasMaxLength(500);
                
            builder.Property(t => t.OnPremisesImmutableId)
                .HasColumnType("nvarchar(500)")
                .IsRequired(false)
                .HasMaxLength(500);
                
            builder.Property(t => t.OnPremisesSamAccountName)
                .HasColumnType("nvarchar(500)")
                .IsRequired(false)
                .HasMaxLength(500);
                
            builder.Property(t => t.OnPremisesSecurityIdentifier)
                .HasColumnType("nvarchar(500)")
                .IsRequired(false)
                .HasMaxLength(500);
                
            // Like AccountEnabled, this uses the provider's default type for its CLR type. Unlike
            // AccountEnabled, the column allows NULL.
            builder.Property(t => t.OnPremisesSyncEnabled)
                .IsRequired(false);
                
            builder.Property(t => t.OnPremisesUserPrincipalName)
                .HasColumnType("nvarchar(500)")
                .IsRequired(false)
                .HasMaxLength(500);
                
            // OtherMails and ProxyAddresses get the widest columns in this mapping,
            // nvarchar(4000). Any value longer than 4000 characters will not fit.
            builder.Property(t => t.OtherMails)
                .HasColumnType("nvarchar(4000)")
                .IsRequired(false)
                .HasMaxLength(4000);
                
            builder.Property(t => t.PasswordPolicies)
                .HasColumnType("nvarchar(500)")
                .IsRequired(false)
                .HasMaxLength(500);
                
            builder.Property(t => t.PasswordProfile)
                .HasColumnType("nvarchar(500)")
                .IsRequired(false)
                .HasMaxLength(500);
                
            builder.Property(t => t.PostalCode)
                .HasColumnType("nvarchar(50)")
                .IsRequired(false)
                .HasMaxLength(50);
                
            builder.Property(t => t.ProxyAddresses)
                .HasColumnType("nvarchar(4000)")
                .IsRequired(false)
                .HasMaxLength(4000);
                
            builder.Property(t => t.StreetAddress)
                .HasColumnType("nvarchar(500)")
                .IsRequired(false)
                .HasMaxLength(500);

            builder.Property(t => t.Surname)
                .HasColumnType("nvarchar(500)")
                .IsRequired(false)
                .HasMaxLength(500);
                
            builder.Property(t => t.State)
                .HasColumnType("nvarchar(500)")
                .IsRequired(false)
                .HasMaxLength(500);
                
            // UserPrincipalName is optional here with no index or key, so only Id and AzureId must
            // be present for a row to be saved.
            builder.Property(t => t.UserPrincipalName)
                .HasColumnType("nvarchar(500)")
                .IsRequired(false)
                .HasMaxLength(500);
        }
    }
}
