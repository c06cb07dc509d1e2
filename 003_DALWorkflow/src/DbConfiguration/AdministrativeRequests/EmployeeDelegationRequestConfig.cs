/*
 * Maps EmployeeDelegationRequest to its master request as a one-to-one link in which one column,
 * MasterRequestCode, is both the primary key and the foreign key.
 */
using DAL.Workflow.Entities.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AdministrativeRequests
{
    class EmployeeDelegationRequestConfig : IEntityTypeConfiguration<EmployeeDelegationRequest>
    {
        public void Configure(EntityTypeBuilder<EmployeeDelegationRequest> builder)
        {
            builder.HasKey(e => e.MasterRequestCode);

            // Declaring the foreign key on the delegation side reuses its primary key as the link,
            // so each master request can have at most one delegation row.
            builder.HasOne(d => d.MasterRequestCodeNavigation)
                .WithOne(p => p.EmployeeDelegationRequestNavigations)
                .HasForeignKey<EmployeeDelegationRequest>(d => d.MasterRequestCode);
        }
    }
}
