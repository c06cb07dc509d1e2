/*
 * Maps Academic_TrackType to a table of the same singular name keyed by TrackTypeCode, with capped
 * name lengths; unlike the thesis type, it configures no Audit.
 */
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.Academic;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.Workflow;

namespace DAL.Workflow.DbConfiguration.Academic
{
    class Academic_TrackTypeConfig : IEntityTypeConfiguration<Academic_TrackType>
    {
        public void Configure(EntityTypeBuilder<Academic_TrackType> builder)
        {
            builder.HasKey(e => e.TrackTypeCode);

            // No plural suffix here, unlike Academic_ThesisTypes.
            builder.ToTable(nameof(Academic_TrackType));

            builder.Property(e => e.Arabic_Name).HasMaxLength(PropertiesLengthFields.Arabic_NameMaxLength);

            builder.Property(e => e.Name).HasMaxLength(PropertiesLengthFields.NameMaxLength);


        }
    }
}
