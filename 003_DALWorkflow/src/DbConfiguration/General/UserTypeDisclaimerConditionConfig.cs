/*
 * Maps UserTypeDisclaimerCondition to dbo.UserTypeDisclaimerCondition. It acts as a join between
 * user types and disclaimer conditions, with a separate key column, so the same pair can appear
 * more than once under this mapping.
 */
using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.General
{
    public class UserTypeDisclaimerConditionConfig : IEntityTypeConfiguration<DAL.Workflow.Entities.UserTypeDisclaimerCondition>
    {
        public void Configure(EntityTypeBuilder<DAL.Workflow.Entities.UserTypeDisclaimerCondition> entity)
        {
            entity.ToTable("UserTypeDisclaimerCondition", "dbo");
            entity.HasKey(e => e.UserTypeDisclaimerConditionCode);
            // NoAction leaves delete handling to the database constraint, so deleting a user type
            // that still has linked rows fails in the database.
            entity.HasOne(e => e.UserType)
                  .WithMany(u => u.UserTypeDisclaimerCondition)
                  .HasForeignKey(e => e.UserTypeCode)
                  .OnDelete(DeleteBehavior.NoAction);

            // The same rule applies here: a disclaimer condition cannot be deleted while rows
            // still point to it.
            entity.HasOne(e => e.DisclaimerCondition)
                .WithMany(u => u.UserTypeDisclaimerCondition)
                .HasForeignKey(e => e.DisclaimerConditionCode)
                .OnDelete(DeleteBehavior.NoAction);

        }
    }
}
