using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain;

namespace PrineMex.DL.Mappings
{
    /// <summary>
    /// Maps Role onto the console's dbo.tsysroles, its users onto the view dbo.tsysRoleUsers (its members that are
    /// console users) and the permissions it grants onto dbo.tsysRolePermissions.
    /// </summary>
    public class RoleMap : IEntityTypeConfiguration<Role>
    {
        public void Configure(EntityTypeBuilder<Role> builder)
        {
            builder.ToTable("tsysroles", "dbo");
            builder.HasKey(t => t.Id);
            builder.Property(t => t.Id).HasColumnName("roleid").ValueGeneratedOnAdd();
            builder.Property(t => t.Name).HasColumnName("Name").IsRequired(false);
            builder.HasMany(t => t.Users).WithOne().HasForeignKey(u => u.RoleId);
            builder.HasMany<Permission>().WithMany(p => p.Roles).UsingEntity<Dictionary<string, object>>("tsysRolePermissions",
                permission => permission.HasOne<Permission>().WithMany().HasForeignKey("PermissionID"),
                role => role.HasOne<Role>().WithMany().HasForeignKey("RoleID"),
                join => join.ToTable("tsysRolePermissions", "dbo").HasKey("PermissionID", "RoleID"));
        }
    }

    public class RoleUserMap : IEntityTypeConfiguration<RoleUser>
    {
        public void Configure(EntityTypeBuilder<RoleUser> builder)
        {
            builder.ToView("tsysRoleUsers", "dbo");
            builder.HasKey(t => new { t.RoleId, t.Id });
            builder.Property(t => t.RoleId).HasColumnName("RoleID");
            builder.Property(t => t.Id).HasColumnName("UserID");
        }
    }
}
