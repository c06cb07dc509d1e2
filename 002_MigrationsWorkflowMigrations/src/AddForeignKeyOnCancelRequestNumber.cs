/*
 * Up creates the cancel_requests table, indexes requests.cancel_request_number, runs a stored
 * procedure, and then links that column to the new table with a foreign key. Down undoes this,
 * dropping the key before the table it points at.
 */
using System;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Migrations.Workflow.Migrations
{
    public partial class AddForeignKeyOnCancelRequestNumber : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "cancel_requests",
                columns: table => new
                {
                    cancel_request_id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    created_at = table.Column<DateTimeOffset>(type: "datetimeoffset", nullable: false),
                    status = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    comment = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    row_version = table.Column<byte[]>(type: "rowversion", rowVersion: true, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_cancel_requests", x => x.cancel_request_id);
                });

            migrationBuilder.CreateIndex(
                name: "IX_requests_cancel_request_number",
                table: "requests",
                column: "cancel_request_number");

            // Runs before the foreign key is added, so whatever this procedure changes is already
            // in place when the new constraint is created.
            migrationBuilder.Sql("EXEC WorkflowBasic.dal.PopulateRequestsIndex");
            // With Restrict, deleting a cancel_requests row still referenced by a request fails;
            // requests whose cancel_request_number is null are unaffected.
            migrationBuilder.AddForeignKey(
                name: "FK_requests_cancel_requests_cancel_request_number",
                table: "requests",
                column: "cancel_request_number",
                principalTable: "cancel_requests",
                principalColumn: "cancel_request_id",
                onDelete: ReferentialAction.Restrict);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Must come before DropTable, because SQL Server refuses to drop a table that a
            // foreign key still references.
            migrationBuilder.DropForeignKey(
                name: "FK_requests_cancel_requests_cancel_request_number",
                table: "requests");

            migrationBuilder.DropTable(
                name: "cancel_requests");

            migrationBuilder.DropIndex(
                name: "IX_requests_cancel_request_number",
                table: "requests");
        }
    }
}
