using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.IRepositories.AdministrativeRequests;

namespace DAL.Workflow.Repositories.AdministrativeRequests
{
    public class WfCommonRepo : IWfCommonRepo
    {
        private readonly WorkflowContext _context;

        public WfCommonRepo(WorkflowContext context)
        {
            _context = context;
        }
    

        public WfEmailTemplate GetEmailTemplate(int emailTemplateTypeCode, int? levelCode = null, int? requestTypeCode = null, int subTypeCode = 0, int mainType = 0)
        {
            return _context.WfEmailTemplates
                .Where(t => t.EmailTemplateTypeCode == emailTemplateTypeCode
                            && (t.LevelCode == null || t.LevelCode == levelCode)
                            && (t.RequestTypeCode == null || t.RequestTypeCode == requestTypeCode)
                            && (t.SubTypeCode == null || t.SubTypeCode == subTypeCode)
                            && (t.MainType == null || t.MainType == mainType))
                .OrderByDescending(t => t.LevelCode != null)
                .ThenByDescending(t => t.RequestTypeCode != null)
                .ThenByDescending(t => t.SubTypeCode != null)
                .ThenByDescending(t => t.MainType != null)
                .ThenBy(t => t.EmailTemplateCode)
                .FirstOrDefault();
        }

        public List<MailAddress> GetToMailingList(List<int> userCodes)
        {
            if (userCodes == null || userCodes.Count == 0)
                return new List<MailAddress>();

            return _context.SecurityUsers
                .Where(u => userCodes.Contains(u.SecurityUserCode) && u.EmployeeCodeNavigation != null
                            && u.EmployeeCodeNavigation.EMail != null && u.EmployeeCodeNavigation.EMail != "")
                .Select(u => new { u.EmployeeCodeNavigation.EMail, u.EmployeeCodeNavigation.Name })
                .ToList()
                .Select(u => new MailAddress(u.EMail, u.Name))
                .ToList();
        }
    }
}
