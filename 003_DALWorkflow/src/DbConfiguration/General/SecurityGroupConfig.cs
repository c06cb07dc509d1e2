/*
 * Maps SecurityGroup to the SecurityGroup table. It sets a named primary key and limits both name
 * columns to 100 characters.
 */
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.General
{
    public class SecurityGroupConfig : IEntityTypeConfiguration<SecurityGroup>
    {
        public void Configure(EntityTypeBuilder<SecurityGroup> entity)
        {
            entity.HasKey(e => e.SecurityGroupCode)
                .HasName("PK_SecurityGroups");

            entity.ToTable("SecurityGroup");

            // Sets the column name explicitly; it matches the property name.
            entity.Property(e => e.Arabic_Name)
                .HasColumnName("Arabic_Name")
                .HasMaxLength(100);

            entity.Property(e => e.Name).HasMaxLength(100);

        }
    }
}
