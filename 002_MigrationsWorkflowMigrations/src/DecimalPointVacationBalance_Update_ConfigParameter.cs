/*
 * EF Core runs this migration against the WorkflowContext database, moving one configuration entry
 * into another category with a raw SQL update.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

using DAL.Workflow.ApplicationContext;

namespace Migrations.Workflow.Migrations 
{
    [DbContext(typeof(WorkflowContext))]
    [Migration("20260427123923_DecimalPointVacationBalance_Update_ConfigParameter")]
    public partial class DecimalPointVacationBalance_Update_ConfigParameter : Migration
    {
        /// <summary>
        /// Runs when the migration is applied and changes data only, not schema.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Updates every row with this key and does nothing if none exists; the N prefix makes
            // the literal Unicode.
            migrationBuilder.Sql(@"update ConfigParameter set ConfigCategoryCode =1 where ConfigKey = N'DecimalPointVacationBalance'");
        }
    }
}
