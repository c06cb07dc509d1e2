/*
 * Maps the BonusesRequest entity to table WF_BonusesRequest for Entity Framework Core. Its key is
 * the master request code, which is also the foreign key of a one-to-one link to the master
 * request. A second link ties many bonus requests to one bonus type.
 */
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.Entities.FinancialRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.FinancialRequests
{
    class BonusesRequestConfig : IEntityTypeConfiguration<BonusesRequest>
    {
        public void Configure(EntityTypeBuilder<BonusesRequest> builder)
        {

           // Because the key is the master request code, each master request can have at most one
           // bonus request row.
           builder.HasKey(e => e.MasterRequestCode);

            builder.ToTable("WF_BonusesRequest");

                // No OnDelete is set here, so EF Core's default delete behavior for this
                // relationship applies, and that default depends on whether BonusTypeCode is
                // nullable.
                builder.HasOne(d => d.BonusTypeCodeNavigation)
                .WithMany(p => p.BonusesRequestNavigation)
                .HasForeignKey(d => d.BonusTypeCode)
                .HasConstraintName("FK_WF__BonusRequest_WF_BonusType");

                // ClientSetNull keeps the database from cascading deletes; EF Core only clears the
                // foreign key on dependents it is tracking.
                builder.HasOne(d => d.MasterRequestCodeNavigation)
                .WithOne(p => p.BonusesRequestNavigations)
                .HasForeignKey<BonusesRequest>(d => d.MasterRequestCode)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_WF__BonusRequest_WF_MasterRequests");


        }
    }
}
