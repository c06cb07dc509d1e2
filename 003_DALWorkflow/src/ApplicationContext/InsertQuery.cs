/*
 * Holds schema and data-fix text only. Every method returns a constant T-SQL string and executes
 * nothing, so the caller decides when, against which database and in what order the scripts run.
 */
namespace DAL.Workflow.ApplicationContext
{
    /// <summary>
    /// SQL Server scripts that the migrations run. Each one checks first, so it can run again.
    /// </summary>
    public static class InsertQuery
    {
        public static string AddFingerAreaMobileDevicesTable()
        {
            // OBJECT_ID with type N'U' matches only a user table. When that table is absent it is
            // created with an identity key that counts from 1 in steps of 1, and getdate() fills
            // CreationDate on each insert that gives none.
            return @"IF OBJECT_ID(N'[dbo].[FingerAreaMobileDevices]', N'U') IS NULL
CREATE TABLE [dbo].[FingerAreaMobileDevices](
    [MobileDeviceCode] [int] IDENTITY(1,1) NOT NULL CONSTRAINT [PK_FingerAreaMobileDevices] PRIMARY KEY,
    [DeviceId] [nvarchar](250) NOT NULL,
    [SecurityUserCode] [int] NOT NULL,
    [CreationDate] [datetime] NOT NULL CONSTRAINT [DF_FingerAreaMobileDevices_CreationDate] DEFAULT (getdate()))";
        }

        public static string GetQueryForeignerUserAddIsFromWFRequest()
        {
            // Both guards must hold: if the table is missing or the column already exists, the
            // statement does nothing. Because the column is NOT NULL with DEFAULT (0), existing
            // rows receive 0 as it is added.
            return @"IF OBJECT_ID(N'[dbo].[ForeignerUser]', N'U') IS NOT NULL AND COL_LENGTH(N'[dbo].[ForeignerUser]', N'IsFromWFRequest') IS NULL
ALTER TABLE [dbo].[ForeignerUser] ADD [IsFromWFRequest] [bit] NOT NULL CONSTRAINT [DF_ForeignerUser_IsFromWFRequest] DEFAULT (0)";
        }

        public static string InsertHaveDifferentTrackColInResignationReasons()
        {
            return @"IF OBJECT_ID(N'[dbo].[ResignationReasons]', N'U') IS NOT NULL AND COL_LENGTH(N'[dbo].[ResignationReasons]', N'HaveDifferentTrack') IS NULL
ALTER TABLE [dbo].[ResignationReasons] ADD [HaveDifferentTrack] [bit] NOT NULL CONSTRAINT [DF_ResignationReasons_HaveDifferentTrack] DEFAULT (0)";
        }

        public static string InsertHideFromRequestColInResignationReasons()
        {
            return @"IF OBJECT_ID(N'[dbo].[ResignationReasons]', N'U') IS NOT NULL AND COL_LENGTH(N'[dbo].[ResignationReasons]', N'HideFromRequest') IS NULL
ALTER TABLE [dbo].[ResignationReasons] ADD [HideFromRequest] [bit] NOT NULL CONSTRAINT [DF_ResignationReasons_HideFromRequest] DEFAULT (0)";
        }

        /// <summary>
        /// Requests stored before FollowStatusCode existed take their request status as follow
        /// status.
        /// </summary>
        public static string UpdateMasterRequestsFollowStatusCode()
        {
            // Has no existence guard. Running it again changes nothing, because rows already
            // filled no longer match IS NULL.
            return @"UPDATE [dbo].[WF_MasterRequests] SET [FollowStatusCode] = [RequestStatusId] WHERE [FollowStatusCode] IS NULL";
        }

        public static string UpdateProfDevCommunityServiceReqPartnerTitle()
        {
            // Unlike the bit columns above, PartnerTitle is nullable and has no default, so
            // existing rows get NULL.
            return @"IF OBJECT_ID(N'[dbo].[Academic_ProfDevCommunityServiceReq]', N'U') IS NOT NULL AND COL_LENGTH(N'[dbo].[Academic_ProfDevCommunityServiceReq]', N'PartnerTitle') IS NULL
ALTER TABLE [dbo].[Academic_ProfDevCommunityServiceReq] ADD [PartnerTitle] [nvarchar](250) NULL";
        }
    }
}
