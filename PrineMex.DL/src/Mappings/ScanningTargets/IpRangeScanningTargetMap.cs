/*
 * Maps the IpRangeScanningTarget entity onto the dbo.NETWORKSCANREGEXP table for EF Core, fixing
 * column names, nullability, lengths and relationships. Configure works only through the builder
 * it receives, and keeps no state of its own.
 */
namespace PrineMex.DL.Mappings.ScanningTargets;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain.ScanningTargets;

public class IpRangeScanningTargetMap :
    IEntityTypeConfiguration<IpRangeScanningTarget>
{
    public IpRangeScanningTargetMap() { }

    public void Configure(EntityTypeBuilder<IpRangeScanningTarget> builder)
    {
        builder.ToTable("NETWORKSCANREGEXP", "dbo");
        // Ignored members get no column, so their values are never loaded from or saved to the
        // table.
        builder.Ignore(v => v.LastScanned);
        builder.Ignore(v => v.ErrorText);
        builder.HasKey(v => v.Id);
        // ValueGeneratedOnAdd makes EF expect the database to supply iprangeid when a new row is
        // inserted.
        builder.Property(v => v.Id)
            .HasColumnName("iprangeid")
            .IsRequired()
            .ValueGeneratedOnAdd();
        // IsUnicode(false) with a length of 50 keeps addresses in a non-Unicode text column, not a
        // numeric one.
        builder.Property(v => v.Ipstart)
            .HasColumnName("IPSTART")
            .IsRequired()
            .IsUnicode(false)
            .HasMaxLength(50);
        builder.Property(v => v.Ipend)
            .HasColumnName("IPEND")
            .IsRequired()
            .IsUnicode(false)
            .HasMaxLength(50);
        builder.Property(v => v.Enabled)
            .HasColumnName("enabled")
            .IsRequired();
        builder.Property(v => v.PingTimeout)
            .HasColumnName("PING_TIMEOUT")
            .IsRequired();
        builder.Property(v => v.IpIgnoreWindows)
            .HasColumnName("IPIGNOREWINDOWS")
            .IsRequired();
        builder.Property(v => v.DontPing)
            .HasColumnName("DONTPING")
            .IsRequired();
        // The schedule's columns sit in this same row and are set up by the shared helper, not by
        // this class.
        builder.ComplexProperty(v => v.ScanSchedule, ScanScheduleComplexPropertyHelper.ConfigureRecurringScanSchedule);
        builder.Property(v => v.LastIPscan)
            .HasColumnName("LASTIPSCAN")
            .IsRequired(false)
            .HasColumnType("datetime");
        builder.Property(v => v.NoSsh)
            .HasColumnName("NOSSH")
            .IsRequired();
        builder.Property(v => v.SshPort)
            .HasColumnName("SSHPORT")
            .IsRequired(false);
        builder.Property(v => v.SavePingedIp)
            .HasColumnName("SAVEPINGEDIP")
            .IsRequired();
        builder.Property(v => v.IpIgnoreKnownWindows)
            .HasColumnName("IPIGNOREKNOWNWINDOWS")
            .IsRequired();
        builder.Property(v => v.Description)
            .HasColumnName("DESCRIPTION")
            .IsRequired(false)
            .HasMaxLength(1000);
        builder.Property(v => v.SipPort)
            .HasColumnName("SIPPORT")
            .IsRequired();
        builder.Property(v => v.ScanNow)
            .HasColumnName("SCANNOW")
            .IsRequired();
        builder.Property(v => v.CloudId)
            .HasColumnName("IdInCloud")
            .IsRequired(false)
            .HasMaxLength(128);

        // WithMany() with no argument gives the server no collection back to its ranges, and
        // ServerName holds the foreign key.
        builder
            .HasOne(x => x.ScanningServer)
            .WithMany()
            .HasForeignKey(v => v.ServerName);

        // Each OID target's IprangeId refers back to the Id of its owning range.
        builder
            .HasMany(w => w.OidTargets)
            .WithOne(s => s.IpRangeScanningTarget)
            .HasForeignKey(v => v.IprangeId);
    }
}
