/*
 * Adds a nullable tinyint FollowStatusCode column to the workflow context's WF_MasterRequests
 * table, then runs two raw SQL scripts built by InsertQuery and SystemMenuQuery; rolling back
 * drops that column.
 */
using DAL.Workflow.ApplicationContext;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;


namespace Migrations.Workflow.Migrations {
    [DbContext(typeof(WorkflowContext))]
    [Migration("20260514121006_addColuminWfMasterRequestFollowStatusCode")]
    public partial class addColuminWfMasterRequestFollowStatusCode : Migration {
        protected override void Up(MigrationBuilder migrationBuilder) {

            // Nullable, so existing rows can take the new column without a default value.
            migrationBuilder.AddColumn<byte>(
                name: "FollowStatusCode",
                table: "WF_MasterRequests",
                type: "tinyint",
                nullable: true);

            // Runs after AddColumn, so SQL executed here can refer to the new column.
            migrationBuilder.Sql(InsertQuery.UpdateMasterRequestsFollowStatusCode());
            migrationBuilder.Sql(SystemMenuQuery.InsertRequestTrackerSystemMenu());
        }

        protected override void Down(MigrationBuilder migrationBuilder) {

            migrationBuilder.DropColumn(
                name: "FollowStatusCode",
                table: "WF_MasterRequests");
        }
    }
}
