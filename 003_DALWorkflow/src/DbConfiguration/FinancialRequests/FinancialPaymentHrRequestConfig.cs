/*
 * Maps the HR financial payment request header to WF_FinancialPaymentHrRequest. Like the bonus
 * request, it shares its key with a master request in a one-to-one link. Its detail rows point
 * back to it through that same code.
 */
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.FinancialRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.FinancialRequests
{
    class FinancialPaymentHrRequestConfig : IEntityTypeConfiguration<FinancialPaymentHrRequest>
    {
        public void Configure(EntityTypeBuilder<FinancialPaymentHrRequest> builder)
        {
            // The explicit key name sets the database constraint name instead of EF Core's
            // generated default.
            builder.HasKey(e => e.MasterRequestCode)
                .HasName("PK_WF_FinancialPaymentRequestHR");

            builder.ToTable("WF_FinancialPaymentHrRequest");

            // The key is never generated because it must equal an existing master request code and
            // is assigned by the caller before insert.
            builder.Property(e => e.MasterRequestCode).ValueGeneratedNever();

            // HirarchyCode cannot be null and is limited to 20 characters.
            builder.Property(e => e.HirarchyCode)
                .IsRequired()
                .HasMaxLength(20);



            builder.HasOne(d => d.MasterRequestCodeNavigation)
                .WithOne(p => p.FinancialPaymentHrRequestNavigations)
                .HasForeignKey<FinancialPaymentHrRequest>(d => d.MasterRequestCode)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_WF_FinancialPaymentHrRequest_WF_MasterRequests");


        }
    }
}
