/*
 * Exposes static configuration, folder paths and the allowed file extensions, plus AppSettings,
 * the options type bound into the injected services. ErpPhysicalPath, SyncHRApproval,
 * CrystalReportUrl and SolutionPhysicalPath are process-wide statics that hold whatever was last
 * assigned to them. Every branch folder is built on DcRootFolder and BranchFolder.
 */
using DAL.Workflow.Models;
using SharedKernel.Global;
using System;

namespace DAL.Workflow.ApplicationContext
{
    /// <summary>
    /// Static counterpart of AppConfigService. It reads ConnectionManager state rather than the
    /// request's TenantContext, so every path follows the branch that its request or job run set
    /// there.
    /// </summary>
    public class AppConfiguration
    {
        /// <summary>
        /// While null, DcRootFolder becomes "_DC", because interpolating null inserts an empty
        /// string.
        /// </summary>
        public static string ErpPhysicalPath;
        public static string ErpPublishURL;

        public AppConfiguration()
        {
            // Snapshots the run's branch string at construction; later changes in
            // ConnectionManager don't reach this instance.
            sqlConnectionString = ConnectionManager.BranchConnectionString;
        }
        public static string DCenterFolderName => ConnectionManager.Branch.DCenterFolderName;
        public string sqlConnectionString { get; set; }
        public static bool IsHijri => false;

        public static string DcRootFolder => $"{ErpPhysicalPath}_DC";

        public static string BranchFolder => $"{DcRootFolder}/{DCenterFolderName}";
        public static string BranchLogo => $"{BranchFolder}/{ConnectionManager.dbName}_logo.png";
        public static string BranchWorkFlowFolder => $"{BranchFolder}/WorkFlow/";
        public static string BranchGeneralFolder => $"{BranchFolder}/General/";

        public static string LocationLogoFolder => $"{BranchFolder}/LocationLogo/";
        public static string TasksFolder => $"{BranchFolder}/Tasks/";
        /// <summary>
        /// Only a folder name, not a path; the full branch path is BranchWorkFlowFolder.
        /// </summary>
        public static string WorkFlowFolder => "WorkFlow";
        public static string TempArchiveFolder => $"{BranchFolder}/TempArchive/";
        /// <summary>
        /// Built on the ERP path itself rather than the _DC root, so it doesn't vary by branch.
        /// </summary>
        public static string SqlScriptFolderPath => $"{ErpPhysicalPath}/DBScript/script/";
        public static Languages CurrentLanguage =>
                    System.Globalization.CultureInfo.CurrentCulture.Name.ToLower() == "ar-eg" ?
                    Languages.Arabic : Languages.English;

        public static string EmailFilesFolder => $"{BranchFolder}/EmailFiles/";

        public static string CountryCode => ConnectionManager.CountryCode;
        public static int BranchId => ConnectionManager.BranchId;

        public static string UserCodeStringFormat => "0000000";
        public static string CurrentUserFolderName => ConnectionManager.ActionBy.ToString(UserCodeStringFormat);
        public static bool SyncHRApproval { get; set; }
        public static string CrystalReportUrl { get; set; }
        public static string SolutionPhysicalPath { get; set; }

        /// <summary>
        /// Returns a new array on each call, so changing it affects no other caller.
        /// </summary>
        public static string[] GetAllowedExtensions()
        {
            return new string[] { ".tif", ".tiff", ".jpg", ".jpeg", ".png", ".doc", ".docx", ".xls",
                   ".xlsx",".ppt",".pptx",".msg",".txt",".pdf",".csv",  ".rar",".zip",
                  ".mp3",".mp4",".vtt",".rpt",".dwg"
                };
        }
    }

    /// <summary>
    /// ClientCode is the fallback for a zero tenant code in AppConfigService, and dbClientServer is
    /// the last fallback of GetErpClientConnection.
    /// </summary>
    public class AppSettings
    {
        public string ErpPhysicalPath { get; set; }
        public string ErpPublishURL { get; set; }
        public bool SyncHRApproval { get; set; }
        public string CrystalReportUrl { get; set; }
        public string dbClientServer { get; set; }
        public int ClientCode { get; set; }


    }
}
