/*
 * Entity Framework Core configuration that stores three decimal amounts of OverTimeRequest in
 * fixed-precision columns.
 */
using DAL.Workflow.Entities.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.EntitiesConfig.AdministrativeRequests
{
    class OverTimeRequestConfig : IEntityTypeConfiguration<OverTimeRequest>
    {
        public void Configure(EntityTypeBuilder<OverTimeRequest> builder)
        {
            // decimal(18, 2) keeps 16 digits before the point and 2 after, so finer fractions do
            // not survive storage.
            builder.Property(e => e.HoursCount).HasColumnType("decimal(18, 2)");
            builder.Property(e => e.MinutesCountAfterFactor).HasColumnType("decimal(18, 2)");
            builder.Property(e => e.Cost).HasColumnType("decimal(18, 2)");
        }
    }
}
