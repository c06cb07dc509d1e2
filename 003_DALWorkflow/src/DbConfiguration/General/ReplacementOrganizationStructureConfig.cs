/*
 * Maps ReplacementOrganizationStructure to WF_ReplacementOrganizationStructures. It sets only the
 * key, required columns and one length. No relationships are declared, so its code columns are
 * stored as plain values with no foreign key constraints from this mapping.
 */
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.General
{
    public class ReplacementOrganizationStructureConfig : IEntityTypeConfiguration<ReplacementOrganizationStructure>
    {
        public void Configure(EntityTypeBuilder<ReplacementOrganizationStructure> builder)
        {
            builder.HasKey(e => e.ReplacementOrganizationStructureCode);

            builder.ToTable("WF_ReplacementOrganizationStructures");

            // Organization structure codes may hold up to 250 characters and cannot be null.
            builder.Property(e => e.OrganizationStructureCode)
                .HasMaxLength(250)
                .IsRequired();

            builder.Property(e => e.OrganizationStructureTypeCode)
                .IsRequired();

            builder.Property(e => e.ReplacementEmployeeCode)
                .IsRequired();

            builder.Property(e => e.RequestCode)
                .IsRequired();

            builder.Property(e => e.RequestTypeCode)
                .IsRequired();
        }
    }
}
