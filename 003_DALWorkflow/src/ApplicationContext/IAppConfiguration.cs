/*
 * Contract for the settings of the current session in the workflow data layer. It looks up a
 * branch and its connection string by branch id. Read-only properties give the current branch,
 * user, language, client, database, folders, URLs, WhatsApp availability and Hijri calendar flag.
 */
using DAL.Workflow.EntityMapper;
using DAL.Workflow.Models;

namespace DAL.Workflow.ApplicationContext
{
    public interface IAppConfiguration
    {
        BranchModel GetBranchById(int branchId);
        /// <summary>
        /// Takes an explicit branch id rather than reading BranchId, so a caller can reach another
        /// branch's database.
        /// </summary>
        string GetConnectionStringByBranch(int branchId);
        string BranchFolder { get; }
        string BranchLogo { get; }
        string EmailFilesFolder { get; }
        string CountryCode { get; }
        int BranchId { get; }
        int ClientCode { get; }
        string DbServer { get; }
        string DbName { get; }
        string CurrentUserFolderName { get; }
        Languages CurrentLanguage { get; }
        bool HasWhatsAppService { get; }
        string ErpPhysicalPath { get; }
        string ErpPublishURL { get; }
        string DCenterFolderName { get; }
        string TempArchiveFolder { get; }
        int ActionBy { get; }
        string WorkFlowFolder { get; }
        string CrystalReportUrl { get; }
        bool IsHijri { get; }
    }
}
