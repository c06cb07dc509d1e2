/*
 * Registers an Entity Framework Core migration for WorkflowContext whose upgrade step runs one raw
 * SQL script supplied by the InsertQuery helper.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using DAL.Workflow.ApplicationContext;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace Migrations.Workflow.Migrations
{
    [DbContext(typeof(WorkflowContext))]
    [Migration("20251109113252_HideResignationReason")]
    public partial class HideResignationReason : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The returned string is executed unchanged as part of this migration's operations.
            migrationBuilder.Sql(InsertQuery.InsertHideFromRequestColInResignationReasons());
        }
    }
}
