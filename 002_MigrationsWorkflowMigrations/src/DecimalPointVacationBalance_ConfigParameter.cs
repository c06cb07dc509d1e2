/*
 * Adds one configuration row to the WorkflowContext database when this migration is applied,
 * storing a decimal-places setting for vacation balances under the key
 * DecimalPointVacationBalance.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore;
using DAL.Workflow.ApplicationContext;

#nullable disable

namespace Migrations.Workflow.Migrations
{
    [DbContext(typeof(WorkflowContext))]
    [Migration("20260427120158_DecimalPointVacationBalance_ConfigParameter")]
    public partial class DecimalPointVacationBalance_ConfigParameter : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The value 2 is stored as text in ConfigValue. Category 11, order 7, type 2 and
            // IsVisible 1 are set as shown, and ModifiedBy, ModificationDate and RequestTypeId are
            // left NULL.
            migrationBuilder.Sql("INSERT [dbo].[ConfigParameter] ([ConfigKey], [Name], [Arabic_Name], [ConfigValue], [ConfigCategoryCode], [OrderNo], [ConfigType], [IsVisible], [ModifiedBy], [ModificationDate], [RequestTypeId], [ConfigDescription]) VALUES (N'DecimalPointVacationBalance', N'Decimal Point Vacation Balance', N'عدد الارقام العشرية في الارصدة', N'2', 11, 7, 2, 1, NULL, NULL, NULL, N'عدد الارقام العشرية في الارصدة')");
        }
    }
}
