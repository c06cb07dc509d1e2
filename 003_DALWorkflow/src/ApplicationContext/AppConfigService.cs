/*
 * Supplies per-request configuration from bound AppSettings and the TenantContext, and resolves
 * branch records through ITenantResolver. DCenterFolderName and every folder built on BranchFolder
 * need the tenant's branch. That branch is loaded once per instance on first read and then cached.
 * The two branch-id methods query the resolver on every call and leave that cache alone.
 */
using DAL.Workflow.IRepositories;
using DAL.Workflow.Models;
using Microsoft.Extensions.Options;
using SharedKernel.Global;
using System;
using System.Net.Http;

namespace DAL.Workflow.ApplicationContext
{
    public class AppConfigService : IAppConfiguration
    {
        private readonly TenantContext _tenant;
        private readonly AppSettings _settings;
        private ITenantResolver _tenantResolver;

        private BranchModel? _branch;

        public AppConfigService(
            IOptions<AppSettings> settings, TenantContext tenant, ITenantResolver tenantResolver)
        {
            _settings = settings.Value;
            _tenant = tenant;
            _tenantResolver = tenantResolver;
        }

        /// <summary>
        /// Waits synchronously on the lookup. After the first read, ??= returns the cached branch,
        /// so a later BranchId change on the tenant is not seen.
        /// </summary>
        private BranchModel Branch =>
            _branch ??= _tenantResolver
                .GetBranchAsync(_tenant.BranchId)
                .GetAwaiter()
                .GetResult();

        public string GetConnectionStringByBranch(int branchId)
        {
            var branch = _tenantResolver
                .GetBranchAsync(branchId)
                .GetAwaiter()
                .GetResult();

            return ConnectionStringData.GetConnectionString(
                null,
                branch.ServerName,
                branch.DataBaseName);
        }
        public BranchModel GetBranchById(int branchId)
        {
            var branch = _tenantResolver
                .GetBranchAsync(branchId)
                .GetAwaiter()
                .GetResult();

            return branch;
        }


        public string WorkFlowFolder => BranchFolder + "/WorkFlow/";
        public string DCenterFolderName => Branch.DCenterFolderName;
        /// <summary>
        /// Example: ErpPhysicalPath "D:/Erp" and folder "Br01" give "D:/Erp_DC/Br01", so
        /// WorkFlowFolder is "D:/Erp_DC/Br01/WorkFlow/".
        /// </summary>
        public string BranchFolder => $"{DcRootFolder}/{DCenterFolderName}";
        public string BranchLogo => BranchFolder + "/" + _tenant.DbName + "_logo.png";

        public string EmailFilesFolder => BranchFolder + "/EmailFiles/";

        public string CountryCode => _tenant.CountryCode;
        public int BranchId => _tenant.BranchId;
        public string DbServer => _tenant.DbServer;
        public string DbName => _tenant.DbName;

        public bool HasWhatsAppService => _tenant.HasWhatsAppService;

        public string ErpPhysicalPath => _settings.ErpPhysicalPath;
        public string ErpPublishURL => _settings.ErpPublishURL;
        public string TempArchiveFolder => BranchFolder + "/TempArchive/";
        /// <summary>
        /// Pads to seven digits, so 42 gives "0000042"; longer ids keep every digit.
        /// </summary>
        public string CurrentUserFolderName => _tenant.ActionBy.ToString("0000000");

        /// <summary>
        /// Only ar-EG, in any case, selects Arabic; ar-SA and every other culture give English.
        /// </summary>
        public Languages CurrentLanguage =>
            System.Globalization.CultureInfo.CurrentCulture.Name.ToLower() == "ar-eg"
                ? Languages.Arabic
                : Languages.English;

        public string DcRootFolder => $"{_settings.ErpPhysicalPath}_DC";
        public bool SyncHRApproval => _settings.SyncHRApproval;
        public int ActionBy => _tenant.ActionBy;
        public string CrystalReportUrl => _settings.CrystalReportUrl;

        /// <summary>
        /// A zero tenant code counts as unset and falls back to the configured one.
        /// </summary>
        public int ClientCode => _tenant.ClientCode != 0 ? _tenant.ClientCode : _settings.ClientCode;
        public string dbClientServer => _settings.dbClientServer;

        public bool IsHijri => false;
    }
}
