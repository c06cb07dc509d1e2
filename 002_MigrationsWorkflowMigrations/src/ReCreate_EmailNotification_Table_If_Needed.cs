/*
 * Brings the WF_EmailNotification table to a single known shape as an Entity Framework Core
 * migration for WorkflowContext. Up first checks for a RequestSignatureCode column. If that column
 * is found, the table is dropped along with its rows and recreated without it. RequestCodes is
 * then widened from 50 to 250 characters, whether or not the rebuild ran.
 */
using DAL.Workflow.ApplicationContext;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Migrations.Workflow.Migrations
{
    [DbContext(typeof(WorkflowContext))]
    [Migration("20260518083729_ReCreate_EmailNotification_Table_If_Needed")]
    public partial class ReCreate_EmailNotification_Table_If_Needed : Migration
    {
        /// <summary>
        /// Order matters here: the widening must come after the rebuild, because the recreated
        /// table declares RequestCodes as nvarchar(50) again.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {


            // The check matches on table and column name only, in any schema; if the column is
            // absent, nothing between BEGIN and END runs. Passing false keeps the script inside
            // the migration's transaction. SendToLevel gets a description where 1 means first
            // level and 2 means up level.
            migrationBuilder.Sql(@"IF EXISTS (
                    SELECT 1
                    FROM INFORMATION_SCHEMA.COLUMNS
                    WHERE TABLE_NAME = 'WF_EmailNotification'
                    AND COLUMN_NAME = 'RequestSignatureCode'
                )
                BEGIN
                   drop table WF_EmailNotification

   
                SET ANSI_NULLS ON

                SET QUOTED_IDENTIFIER ON

                CREATE TABLE [dbo].[WF_EmailNotification](
	                [EmailNotificationCode] [int] IDENTITY(1,1) NOT NULL,
	                [RequestTypeCode] [int] NOT NULL,
	                [NotificationDate] [datetime] NOT NULL,
	                [PendingCount] [int] NOT NULL,
	                [SendToUserCode] [int] NOT NULL,
	                [CcUsers] [nvarchar](50) NULL,
	                [BccUsers] [nvarchar](50) NULL,
	                [SendToLevel] [int] NOT NULL,
	                [PendingForSent] [bit] NOT NULL,
	                [SendEmailDate] [datetime] NULL,
	                [RequestCodes] [nvarchar](50) NULL,
	                [PendingOnEmployeeCode] [int] NULL,
                 CONSTRAINT [PK_WF_EmailNotification] PRIMARY KEY CLUSTERED 
                (
	                [EmailNotificationCode] ASC
                )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON, OPTIMIZE_FOR_SEQUENTIAL_KEY = OFF) ON [PRIMARY]
                ) ON [PRIMARY]

                ALTER TABLE [dbo].[WF_EmailNotification] ADD  CONSTRAINT [DF_WF_EmailNotification_PendingForSent_1]  DEFAULT ((0)) FOR [PendingForSent]

                EXEC sys.sp_addextendedproperty @name=N'MS_Description', @value=N'1: First Level , 2:Up Level' , @level0type=N'SCHEMA',@level0name=N'dbo', 
                @level1type=N'TABLE',@level1name=N'WF_EmailNotification', @level2type=N'COLUMN',@level2name=N'SendToLevel'
                END", false);




            // Runs unconditionally, so it requires WF_EmailNotification to exist already. Widening
            // an nvarchar column keeps existing values intact.
            migrationBuilder.Sql(@"ALTER TABLE WF_EmailNotification
             ALTER COLUMN RequestCodes NVARCHAR(250);", false);


        }
    }
}
