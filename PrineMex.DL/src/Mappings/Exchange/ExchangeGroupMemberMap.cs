/*
 * Maps the ExchangeGroupMember entity to its table in the Exchange schema for Entity Framework
 * Core. Each row belongs to a required group and can reference a user, a child group, or both,
 * since each of those links is optional.
 */
using PrineMex.Domain.Exchange;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Exchange;

public class ExchangeGroupMemberMap : IEntityTypeConfiguration<ExchangeGroupMember>
{
    #region Constructors

    public ExchangeGroupMemberMap()
        : base()
    {
    }

    #endregion Constructors

    #region IEntityTypeConfiguration<ExchangeGroupMember> Members

    public void Configure(EntityTypeBuilder<ExchangeGroupMember> builder)
    {
        // nameof yields the plain strings "ExchangeGroupMember" for the table and "Exchange" for
        // the schema, so renaming either type renames the table or schema.
        _ = builder.ToTable(nameof(ExchangeGroupMember), nameof(Exchange));
        _ = builder.HasKey(x => x.Id);
        _ = builder.Property(x => x.Id).HasColumnName(nameof(ExchangeGroupMember.Id)).IsRequired().ValueGeneratedOnAdd();
        _ = builder.Property(x => x.GroupId).IsRequired();
        // UserId and ChildGroupId are both nullable, and this mapping adds no check that at least
        // one of them is set.
        _ = builder.Property(x => x.UserId).IsRequired(false);
        _ = builder.Property(x => x.ChildGroupId).IsRequired(false);
    }

    #endregion IEntityTypeConfiguration<ExchangeGroupMember> Members
}
