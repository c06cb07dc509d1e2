/*
 * Adds a nullable int column LoanMonthlyEndingAt to WF_LoanTypeDetials for the WorkflowContext
 * schema, and Down drops it again to reverse Up.
 */
using DAL.Workflow.ApplicationContext;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Migrations.Workflow.Migrations
{
    [DbContext(typeof(WorkflowContext))]
    [Migration("20260503084615_NewColumLoanTypeLoanLoanMonthlyEndingAt")]
    public partial class NewColumLoanTypeLoanLoanMonthlyEndingAt : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Being nullable, the column needs no default, so existing rows get NULL.
            migrationBuilder.AddColumn<int>(
                name: "LoanMonthlyEndingAt",
                table: "WF_LoanTypeDetials",
                type: "int",
                nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards any values stored in it.
            migrationBuilder.DropColumn(
                name: "LoanMonthlyEndingAt",
                table: "WF_LoanTypeDetials");
        }
    }
}
