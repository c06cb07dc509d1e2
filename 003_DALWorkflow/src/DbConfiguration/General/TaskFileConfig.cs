/*
 * Maps TaskFile to dbo.TaskFiles. Each file row has a required name of up to 500 characters and
 * belongs to one task through TaskCode.
 */
using DAL.Workflow.Entities.General;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.General
{
    public class TaskFileConfig : IEntityTypeConfiguration<DAL.Workflow.Entities.General.TaskFile>
    {
        public void Configure(EntityTypeBuilder<DAL.Workflow.Entities.General.TaskFile> entity)
        {
            entity.ToTable("TaskFiles", "dbo");

            entity.HasKey(e => e.TaskFileCode);

            entity.Property(e => e.FileName)
                .IsRequired()
                .HasMaxLength(500);

            // Deleting a task does not cascade to its files in the database; EF Core only clears
            // TaskCode on tracked files.
            entity.HasOne(d => d.TaskCodeNavigation)
                .WithMany(p => p.TaskFiles)
                .HasForeignKey(d => d.TaskCode)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_TaskFiles_Tasks");
        }
    }
}
