/*
 * Maps the workflow Task entity to dbo.Tasks. It adds required text columns, a many-to-one link to
 * a task category, and an owned Audit value that is stored as four columns in the same table. The
 * fully qualified Task type keeps this Task distinct from System.Threading.Tasks.Task.
 */
using DAL.Workflow.Entities.General;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.Global;
using SharedKernel.Global.Entities;

namespace DAL.Workflow.DbConfiguration.General
{
    public class TaskConfig : IEntityTypeConfiguration<DAL.Workflow.Entities.General.Task>
    {
        public void Configure(EntityTypeBuilder<DAL.Workflow.Entities.General.Task> entity)
        {
            // Names the dbo schema explicitly rather than relying on the context's default schema.
            entity.ToTable("Tasks", "dbo");

            entity.HasKey(e => e.TaskCode)
                .HasName("PK_Task");

            entity.Property(e => e.Date).HasColumnType("datetime");

            // Nots is required but has no maximum length set, so its column size comes from the
            // provider's default for its type.
            entity.Property(e => e.Nots)
                .IsRequired();

            entity.Property(e => e.Supject)
                .IsRequired()
                .HasMaxLength(500);

            // Deleting a category does not cascade to its tasks in the database.
            entity.HasOne(d => d.CategoryTaskCodeNavigation)
                .WithMany(p => p.Tasks)
                .HasForeignKey(d => d.CategoryTaskCode)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_Tasks_CategoryTask");

            #region CreateModify

            // The owned Audit object has no table of its own. Each column is named explicitly to
            // replace EF Core's default owner-prefixed names, such as Audit_CreatedBy.
            entity.OwnsOne(b => b.Audit, b =>
            {
                b.Property(b => b.CreatedBy)
                .HasColumnName("CreatedBy")
                .HasDefaultValueSql("((1))")
                .IsRequired();

                b.Property(b => b.ModifiedBy)
                   .HasColumnName("ModifiedBy")
                   .IsRequired(false);

                b.Property(b => b.CreationDate)
                  .HasColumnName("CreationDate")
                  .HasDefaultValueSql("getdate()")
                  .HasColumnType(PropertiesDataTypeSQL.DataTypeDateTime)
                  .IsRequired();

                b.Property(b => b.ModificationDate)
                  .HasColumnName("ModificationDate")
                  .HasColumnType(PropertiesDataTypeSQL.DataTypeDateTime)
                  .IsRequired(false);

            });

            #endregion

        }
    }
}
