/*
 * Maps Academic_ThesisType to a pluralised table with ThesisTypeCode as key, capped name lengths
 * and an owned Audit value.
 */
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.Academic;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.Workflow;

namespace DAL.Workflow.DbConfiguration.Academic
{
    class Academic_ThesisTypeConfig : IEntityTypeConfiguration<Academic_ThesisType>
    {
        public void Configure(EntityTypeBuilder<Academic_ThesisType> builder)
        {
            builder.HasKey(e => e.ThesisTypeCode);

            // Appends "s", so the table is Academic_ThesisTypes, unlike the singular
            // Academic_TrackType table.
            builder.ToTable(nameof(Academic_ThesisType)+ "s");

            builder.Property(e => e.Arabic_Name).HasMaxLength(PropertiesLengthFields.Arabic_NameMaxLength);

            builder.Property(e => e.Name).HasMaxLength(PropertiesLengthFields.NameMaxLength);

            #region CreateModify

            // Repeated OwnsOne calls configure the same owned Audit type, whose columns live in
            // this table. CreationDate is a required datetime and ModificationDate is nullable.
            builder.OwnsOne(b => b.Audit);

            builder.OwnsOne(b => b.Audit).Property(b => b.CreationDate)
                .HasColumnType("datetime")
                .IsRequired();

            builder.OwnsOne(b => b.Audit).Property(b => b.ModificationDate)
                .HasColumnType("datetime")
                .IsRequired(false);
            #endregion


        }
    }
}
