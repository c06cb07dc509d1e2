/*
 * Maps WfEmailNotification to WF_EmailNotification. It sets column lengths, datetime types and a
 * column comment.
 */
using DAL.Workflow.Entities.General;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.General
{
    public class WfEmailNotificationConfig : IEntityTypeConfiguration<WfEmailNotification>
    {
        public void Configure(EntityTypeBuilder<WfEmailNotification> entity)
        {
            entity.HasKey(e => e.EmailNotificationCode);

            entity.ToTable("WF_EmailNotification");

            // Bcc and Cc recipient lists, whatever their format, are capped at 50 characters each.
            entity.Property(e => e.BccUsers).HasMaxLength(50);

            entity.Property(e => e.CcUsers).HasMaxLength(50);

            entity.Property(e => e.NotificationDate).HasColumnType("datetime");

            // RequestCodes is capped at 50 characters, which limits how many codes one
            // notification can hold.
            entity.Property(e => e.RequestCodes).HasMaxLength(50);

            entity.Property(e => e.SendEmailDate).HasColumnType("datetime");

            // The column comment documents the allowed values: 1 means the first level and 2 means
            // the level above.
            entity.Property(e => e.SendToLevel)
                .HasComment("1: First Level , 2:Up Level");
        }
    }
}
