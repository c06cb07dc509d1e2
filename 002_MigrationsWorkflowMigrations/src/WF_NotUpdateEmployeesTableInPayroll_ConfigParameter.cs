/*
 * Adds one workflow setting row to the ConfigParameter table when the migration is applied, and
 * removes it when the migration is reverted. EF Core calls Up on update and Down on revert. The
 * two methods share only the config key text, which must match exactly for Down to find the row.
 */
using DAL.Workflow.ApplicationContext;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Migrations.Workflow.Migrations
{
    [DbContext(typeof(WorkflowContext))]
    [Migration("20260503111738_WF_NotUpdateEmployeesTableInPayroll_ConfigParameter")]
    public partial class WF_NotUpdateEmployeesTableInPayroll_ConfigParameter : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The setting's value is stored as the text 'false', so it starts switched off. With
            // suppressTransaction false, the insert runs inside the migration's transaction.
            migrationBuilder.Sql(
                @"
                INSERT INTO [dbo].[ConfigParameter]
                (
                    [ConfigKey],
                    [Name],
                    [Arabic_Name],
                    [ConfigValue],
                    [ConfigCategoryCode],
                    [OrderNo],
                    [ConfigType],
                    [IsVisible],
                    [ModifiedBy],
                    [ModificationDate],
                    [RequestTypeId],
                    [ConfigDescription]
                )
                VALUES
                (
                    N'WF_NotUpdateEmployeesTableInPayroll',
                    N'Not update Employees table in Payroll',
                    N'عدم تحديث جدول الموظفين فى Payroll',
                    N'false',
                    2,
                    55,
                    1,
                    1,
                    NULL,
                    NULL,
                    25,
                    N'عدم تحديث جدول الموظفين فى Payroll'
                );
                ",
                suppressTransaction: false);
        }

        protected override void Down(MigrationBuilder  migrationBuilder)
        {
            // The delete matches on the key alone, so it removes every row with that key, not only
            // the row Up inserted.
            migrationBuilder.Sql("delete from ConfigParameter where ConfigKey = 'WF_NotUpdateEmployeesTableInPayroll'");
        }
    }
}
