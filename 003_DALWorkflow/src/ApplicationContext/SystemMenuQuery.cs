namespace DAL.Workflow.ApplicationContext
{
    /// <summary>
    /// SQL Server scripts that add screens to the system menu. Each one checks first, so it can
    /// run again.
    /// </summary>
    public static class SystemMenuQuery
    {
        /// <summary>
        /// The request tracker screen, menu code 716 (the code RequestTrackerController logs
        /// under).
        /// </summary>
        public static string InsertRequestTrackerSystemMenu()
        {
            return @"IF OBJECT_ID(N'[dbo].[SystemMenu]', N'U') IS NOT NULL AND NOT EXISTS (SELECT 1 FROM [dbo].[SystemMenu] WHERE [SystemMenuCode] = 716)
INSERT INTO [dbo].[SystemMenu] ([SystemMenuCode], [Name], [Arabic_Name]) VALUES (716, N'Request Tracker', N'متابعة الطلبات')";
        }
    }
}
