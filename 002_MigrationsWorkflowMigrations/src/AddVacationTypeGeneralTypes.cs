/*
 * Creates a join table that pairs vacation codes with general type codes, each row carrying its
 * own identity key and two foreign keys, with one index on each foreign key column. Up is applied
 * when migrating forward and Down when reverting.
 */
using DAL.Workflow.ApplicationContext;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Migrations.Workflow.Migrations
{
    [DbContext(typeof(WorkflowContext))]
    [Migration("20260505081813_AddVacationTypeGeneralTypes")]
    public partial class AddVacationTypeGeneralTypes : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Both code columns are tinyint because SQL Server requires a foreign key column to
            // have the same type as the column it references.
            migrationBuilder.CreateTable(
                name: "VacationTypeGeneralTypes",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    VacationCode = table.Column<byte>(type: "tinyint", nullable: false),
                    GeneralTypeCode = table.Column<byte>(type: "tinyint", nullable: false)
                },
                constraints: table =>
                {
                    // The key is the surrogate Id, so nothing here prevents the same vacation and
                    // general type pair from being stored twice.
                    table.PrimaryKey("PK_VacationTypeGeneralTypes", x => x.Id);
                    // Restrict makes deleting a GeneralTypes row fail while rows here still
                    // reference it, instead of cascading.
                    table.ForeignKey(
                        name: "FK_VacationTypeGeneralTypes_GeneralTypes_GeneralTypeCode",
                        column: x => x.GeneralTypeCode,
                        principalTable: "GeneralTypes",
                        principalColumn: "GeneralTypeCode",
                        onDelete: ReferentialAction.Restrict);
                    // Deleting a still-referenced VacationType row is likewise rejected.
                    table.ForeignKey(
                        name: "FK_VacationTypeGeneralTypes_VacationType_VacationCode",
                        column: x => x.VacationCode,
                        principalTable: "VacationType",
                        principalColumn: "VacationCode",
                        onDelete: ReferentialAction.Restrict);
                });

            // The indexes can only be created after the table exists, so they follow CreateTable.
            migrationBuilder.CreateIndex(
                name: "IX_VacationTypeGeneralTypes_GeneralTypeCode",
                table: "VacationTypeGeneralTypes",
                column: "GeneralTypeCode");

            migrationBuilder.CreateIndex(
                name: "IX_VacationTypeGeneralTypes_VacationCode",
                table: "VacationTypeGeneralTypes",
                column: "VacationCode");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also drops its keys and indexes, so Down needs no separate steps
            // for them.
            migrationBuilder.DropTable(
                name: "VacationTypeGeneralTypes");
        }
    }
}
