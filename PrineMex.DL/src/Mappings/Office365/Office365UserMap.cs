/*
 * Tells Entity Framework Core how to store Office365User entities in the Office365Users table of
 * the Staging schema, with a database-generated Id as the key. EF Core calls Configure while it
 * builds the model, once this configuration has been applied to the context. ObjectId and
 * OrganizationId are required, and every other mapped property is optional, so missing source
 * values can be stored as NULL. The user's AssignedPlans collection is also linked to the user
 * through a UserId foreign key on each plan.
 */
using PrineMex.Domain.Office365;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Office365
{
    public class Office365UserMap : IEntityTypeConfiguration<Office365User>
    {
        public Office365UserMap()
        {
        }

        public void Configure(EntityTypeBuilder<Office365User> builder)
        {
            // The explicit schema means queries and migrations target Staging.Office365Users
            // rather than a table in the context's default schema.
            builder.ToTable("Office365Users", "Staging");
            builder.HasKey(x => x.Id);
            // Because of ValueGeneratedOnAdd, the database supplies Id on insert, so code that
            // creates users should leave it unset and read it back after SaveChanges.
            builder.Property(x => x.Id).HasColumnName("Id").IsRequired().ValueGeneratedOnAdd();
            // The ObjectId property must be of a type EF Core can map to SQL Server's
            // uniqueidentifier column type.
            builder.Property(x => x.ObjectId).HasColumnType("uniqueidentifier").IsRequired();
            builder.Property(x => x.OrganizationId).IsRequired();
            // Where the source leaves a text value out, IsRequired(false) lets it be stored as
            // NULL instead of failing the insert.
            builder.Property(x => x.UserPrincipalName).HasColumnType("nvarchar").HasMaxLength(256).IsRequired(false);

            builder.Property(x => x.DisplayName).HasColumnType("nvarchar").HasMaxLength(256).IsRequired(false);
            builder.Property(x => x.Mail).HasColumnType("nvarchar").HasMaxLength(256).IsRequired(false);
            // Flag properties such as AccountEnabled are configured as optional, so a user can be
            // saved without a known true or false value.
            builder.Property(x => x.AccountEnabled).IsRequired(false);
            builder.Property(x => x.AgeGroup).HasColumnType("nvarchar").HasMaxLength(50).IsRequired(false);
            builder.Property(x => x.City).HasColumnType("nvarchar").HasMaxLength(500).IsRequired(false);
            builder.Property(x => x.Company).HasColumnType("nvarchar").HasMaxLength(500).IsRequired(false);
            builder.Property(x => x.ConsentProvidedForMinor).HasColumnType("nvarchar").HasMaxLength(50).IsRequired(false);
            builder.Property(x => x.CreationType).HasColumnType("nvarchar").HasMaxLength(150).IsRequired(false);
            builder.Property(x => x.Department).HasColumnType("nvarchar").HasMaxLength(500).IsRequired(false);
            builder.Property(x => x.DirSyncEnabled).IsRequired(false);
            builder.Property(x => x.FacsimileTelephoneNumber).HasColumnType("nvarchar").HasMaxLength(256).IsRequired(false);
            builder.Property(x => x.GivenName).HasColumnType("nvarchar").HasMaxLength(500).IsRequired(false);
            builder.Property(x => x.IsCompromised).IsRequired(false);
            builder.Property(x => x.ImmutableId).HasColumnType("nvarchar").HasMaxLength(250).IsRequired(false);
            builder.Property(x => x.IsGlobalAdministrator).IsRequired(false);
            builder.Property(x => x.IsLicensed).IsRequired(false);
            builder.Property(x => x.JobTitle).HasColumnType("nvarchar").HasMaxLength(500).IsRequired(false);
            // SQL Server's datetime type starts at 1753-01-01 and rounds to about 3 milliseconds,
            // so earlier dates are rejected and finer timestamps lose precision.
            builder.Property(x => x.LastDirSyncTime).HasColumnType("datetime").IsRequired(false);
            builder.Property(x => x.LegalAgeGroupClassification).HasColumnType("nvarchar").HasMaxLength(256).IsRequired(false);
            builder.Property(x => x.MailNickName).HasColumnType("nvarchar").HasMaxLength(256).IsRequired(false);
            builder.Property(x => x.Mobile).HasColumnType("nvarchar").HasMaxLength(50).IsRequired(false);
            builder.Property(x => x.OnPremisesSecurityIdentifier).HasColumnType("nvarchar").HasMaxLength(256).IsRequired(false);
            builder.Property(x => x.OtherMails).HasColumnType("nvarchar").HasMaxLength(500).IsRequired(false);
            builder.Property(x => x.PasswordPolicies).HasColumnType("nvarchar").HasMaxLength(256).IsRequired(false);
            builder.Property(x => x.PasswordProfile).HasColumnType("nvarchar").HasMaxLength(256).IsRequired(false);
            builder.Property(x => x.PhysicalDeliveryOfficeName).HasColumnType("nvarchar").HasMaxLength(500).IsRequired(false);
            // The IsRequired and HasMaxLength calls configure the same property in either order,
            // so this line behaves like its neighbours.
            builder.Property(x => x.PostalCode).HasColumnType("nvarchar").IsRequired(false).HasMaxLength(40);
            builder.Property(x => x.PreferredLanguage).HasColumnType("nvarchar").HasMaxLength(150).IsRequired(false);
            builder.Property(x => x.RefreshTokensValidFromDateTime).HasColumnType("datetime").IsRequired(false);
            builder.Property(x => x.State).HasColumnType("nvarchar").HasMaxLength(300).IsRequired(false);
            builder.Property(x => x.Street).HasColumnType("nvarchar").HasMaxLength(500).IsRequired(false);
            builder.Property(x => x.Surname).HasColumnType("nvarchar").HasMaxLength(256).IsRequired(false);
            builder.Property(x => x.TelephoneNumber).HasColumnType("nvarchar").HasMaxLength(50).IsRequired(false);
            builder.Property(x => x.UsageLocation).HasColumnType("nvarchar").HasMaxLength(256).IsRequired(false);
            builder.Property(x => x.UserType).HasColumnType("nvarchar").HasMaxLength(150).IsRequired(false);
            builder.Property(x => x.ManagerUpn).HasColumnType("nvarchar").HasMaxLength(256).IsRequired(false);
            builder.Property(x => x.DistinguishedName).HasColumnType("nvarchar").HasMaxLength(500).IsRequired(false);
            builder.Property(x => x.ResetPasswordOnNextLogon).IsRequired(false);
            builder.Property(x => x.Name).HasColumnType("nvarchar").HasMaxLength(500).IsRequired(false);

            // WithOne() has no argument, so AssignedPlan has no navigation back to the user, and
            // each plan's UserId holds the primary key of the user who owns it.
            builder
                .HasMany(x => x.AssignedPlans)
                .WithOne()
                .HasForeignKey(x => x.UserId);
        }
    }
}
