/*
 * Registers an EF Core migration for WorkflowContext whose upgrade step runs one raw SQL statement
 * taken from InsertQuery.
 */
using DAL.Workflow.ApplicationContext;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Migrations.Workflow.Migrations
{
    [DbContext(typeof(WorkflowContext))]
    [Migration("20250120111446_addHaveDifferentTrackToResignation")]
    public partial class addHaveDifferentTrackToResignation : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Raw SQL runs outside EF's schema operations, so whatever this statement changes is
            // not reflected in the model snapshot.
            migrationBuilder.Sql(InsertQuery.InsertHaveDifferentTrackColInResignationReasons());
        }
    }
}
