/*
 * Maps detail lines of an HR financial payment request to WF_FinancialPaymentHrRequestDetails.
 * Each line has its own key and three many-to-one links: a cost center, a payment type and its
 * parent HR request. No delete on any parent cascades in the database.
 */
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.Entities.FinancialRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.FinancialRequests
{
    class FinancialPaymentHrRequestDetailConfig : IEntityTypeConfiguration<FinancialPaymentHrRequestDetail>
    {
        public void Configure(EntityTypeBuilder<FinancialPaymentHrRequestDetail> builder)
        {
            // The detail has its own key, unlike the parent, so one HR request can have many
            // detail rows.
            builder.HasKey(e => e.FinancialPaymentHrRequestDetailCode);

            builder.ToTable("WF_FinancialPaymentHrRequestDetails");

            // Maps the invoice date to the SQL Server datetime column type rather than the
            // provider's default date type.
            builder.Property(e => e.InvoiceDate).HasColumnType("datetime");

            builder.Property(e => e.InvoiceNumber).HasMaxLength(50);

            builder.Property(e => e.Notes).HasMaxLength(500);

            // Deleting a cost center does not cascade to detail rows; EF Core only clears the
            // foreign key on tracked details.
            builder.HasOne(d => d.CostCenterCodeNavigation)
               .WithMany(p => p.FinancialPaymentHrRequestDetails)
               .HasForeignKey(d => d.CostCenterCode)
               .OnDelete(DeleteBehavior.ClientSetNull)
               .HasConstraintName("FK_WF_FinancialPaymentHrRequestDetails_WF_CostCenter");

            builder.HasOne(d => d.FinancialPaymentTypeCodeNavigation)
                .WithMany(p => p.FinancialPaymentHrRequestDetails)
                .HasForeignKey(d => d.FinancialPaymentTypeCode)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_WF_FinancialPaymentHrRequestDetails_WF_FinancialPaymentType");


            // MasterRequestCode on the detail refers to the parent's key, which is itself a master
            // request code, so details link to the header and, through it, to the master request.
            builder.HasOne(d => d.FinancialPaymentHrRequestNavigation)
                .WithMany(p => p.FinancialPaymentHrRequestDetails)
                .HasForeignKey(d => d.MasterRequestCode)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_WF_FinancialPaymentHrRequestDetails_WF_FinancialPaymentHrRequest");
        }
    }
}
