/*
 * EF Core migration for WorkflowContext whose Up step runs a raw SQL script that InsertQuery
 * builds.
 */
using DAL.Workflow.ApplicationContext;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Migrations.Workflow.Migrations
{
    [DbContext(typeof(WorkflowContext))]
    [Migration("20231129130159_AddMobileDevicesTableByScript")]
    public partial class AddMobileDevicesTableByScript : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Passing false for suppressTransaction runs the script inside the migration's
            // transaction.
            migrationBuilder.Sql(InsertQuery.AddFingerAreaMobileDevicesTable(), false);
        }
    }
}
