/*
 * Maps the SoftwareUni entity onto a database table with Entity Framework's fluent API, setting
 * its key, column names, column types, lengths and required flags, plus three one-to-many
 * relationships to dependent entities. Table and column names and types come from br.ane calls,
 * not literals.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using PrineMex.Domain;

namespace PrineMex.DL.Mappings
{
    public class SoftwareUniMap :  EntityTypeConfiguration<SoftwareUni>
    {
        /// <summary>
        /// Delegates to the schema constructor, so both constructors build the same mapping and
        /// differ only in the schema passed to ToTable.
        /// </summary>
        public SoftwareUniMap() : this(br.ane(-175177542)) { }

        public SoftwareUniMap(string schema)
        {
            ToTable(br.ane(-175129494), schema);
            HasKey(x => x.Id);
            // The database assigns Id on insert because of the Identity option.
            Property(x => x.Id).HasColumnName(br.ane(-175129573)).HasColumnType(br.ane(-175148821)).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.SoftwareName).HasColumnName(br.ane(-175225967)).HasColumnType(br.ane(-175149003)).IsOptional().HasMaxLength(300);
            Property(x => x.SoftwarePublisher).HasColumnName(br.ane(-175225982)).HasColumnType(br.ane(-175149003)).IsOptional().HasMaxLength(256);
            Property(x => x.Approved).HasColumnName(br.ane(-175225942)).HasColumnType(br.ane(-175148821)).IsRequired();
            Property(x => x.OSType).HasColumnName(br.ane(-175134006)).HasColumnType(br.ane(-175148821)).IsRequired();
            Property(x => x.Added).HasColumnName(br.ane(-175225893)).HasColumnType(br.ane(-175147224)).IsRequired();
            Property(x => x.ApplicationId).HasColumnName(br.ane(-175225897)).HasColumnType(br.ane(-175149003)).IsOptional().HasMaxLength(200);            

            // WithRequired makes SoftwareUniId non-nullable on the dependents, so each Software
            // row must reference a SoftwareUni.
            HasMany(x => x.Softwares).WithRequired(x => x.SoftwareUni).HasForeignKey(x => x.SoftwareUniId);
            HasMany(x => x.MacApplications).WithRequired(x => x.SoftwareUni).HasForeignKey(x => x.SoftwareUniId);
            HasMany(x => x.LinuxSoftwares).WithRequired(x => x.SoftwareUni).HasForeignKey(x => x.SoftwareUniId);
        }
    }
}
