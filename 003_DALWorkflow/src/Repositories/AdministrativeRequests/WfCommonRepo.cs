/*
 * Gathers lookups used across request types: email and mobile notification templates, mailing
 * lists, request-type settings, attached files, delegations, privileges, date rules and the
 * monthly closing period. Most reads are untracked and return null, 0 or an empty list when
 * nothing matches. Methods that add or remove files only stage changes in the shared
 * WorkflowContext, which the caller must save. File lookups for a branch other than 0 go to that
 * branch's database through Dapper instead of the context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.IRepositories.AdministrativeRequests;
using DALTATO.Dapper;
using Microsoft.EntityFrameworkCore;

namespace DAL.Workflow.Repositories.AdministrativeRequests
{
    public class WfCommonRepo : IWfCommonRepo
    {
        private readonly WorkflowContext _context;

        public WfCommonRepo(WorkflowContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Picks the most specific matching template, or null when none matches. A null template
        /// column acts as a wildcard. Matches sort first by having LevelCode set, then
        /// RequestTypeCode, then SubTypeCode, then MainType, and finally by lowest
        /// EmailTemplateCode. For example, with levelCode 2 and requestTypeCode 5, a template with
        /// LevelCode 2 and RequestTypeCode null beats one with LevelCode null and RequestTypeCode
        /// 5, because LevelCode is compared first.
        /// </summary>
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
            // A null or empty list returns an empty result without querying the database.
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

        public WfRequestType GetRequestType(int requestTypeId)
        {
            // Returns an untracked request type, or null when the id is unknown.
            return _context.WfRequestTypes.AsNoTracking().FirstOrDefault(r => r.RequestTypeId == requestTypeId);
        }

        public List<Position> GetAllPositions()
        {
            return _context.Positions.AsNoTracking().ToList();
        }

        public void AddRequestsFiles(List<RequestsFile> requestsFiles)
        {
            _context.RequestsFiles.AddRange(requestsFiles);
        }

        /// <summary>
        /// Only stages the deletions; the rows disappear when the caller saves the context, so
        /// calling AddRequestsFiles before that save replaces the old set in one save.
        /// </summary>
        public void RemoveOldRequestsFiles(double id, int requestTypeCode)
        {
            // The double is cast to long before building the query, which truncates any fraction
            // (12.9 becomes 12), so the comparison runs against the long RequestId column.
            long requestId = (long)id;
            _context.RequestsFiles.RemoveRange(_context.RequestsFiles.Where(f => f.RequestId == requestId && f.RequestTypeCode == requestTypeCode));
        }

        public List<RequestsFile> GetRequestsFiles(double id, int requestTypeCode)
        {
            long requestId = (long)id;
            return _context.RequestsFiles.AsNoTracking().Where(f => f.RequestId == requestId && f.RequestTypeCode == requestTypeCode).ToList();
        }

        /// <summary>
        /// Branch 0 means the local workflow database through the context. Any other branch is
        /// queried through that branch's own connection string, and the results are plain objects
        /// that the context does not track.
        /// </summary>
        public List<RequestsFile> GetRequestsFileNavigation(double id, int requestTypeCode, int branchId)
        {
            if (branchId == 0)
                return GetRequestsFiles(id, requestTypeCode);

            return DapperDataLayer.Query<RequestsFile>(ConnectionManager.GetConnectionStringByBranch(branchId),
                "SELECT * FROM WF_RequestsFiles WHERE RequestId=@RequestId AND RequestTypeCode=@RequestTypeCode",
                new Dictionary<string, object> { { "RequestId", (long)id }, { "RequestTypeCode", requestTypeCode } }).ToList();
        }

        /// <summary>
        /// Returns the employees who have delegated to this user's employee through a delegation
        /// active today, both end dates inclusive. Duplicate delegators from overlapping
        /// delegations are removed by Distinct.
        /// </summary>
        public List<Employee> GetEmployeesFullOptionByUserCode(int userCode)
        {
            // Today's date is read once so every row is compared with the same local calendar
            // date.
            var today = System.DateTime.Today;
            var userEmployeeCode = _context.SecurityUsers.Where(u => u.SecurityUserCode == userCode).Select(u => u.EmployeeCode).FirstOrDefault();
            // Both an unknown user and a user with no linked employee give a null code here, and
            // both yield an empty list.
            if (!userEmployeeCode.HasValue)
                return new List<Employee>();

            return _context.EmpDelegations.AsNoTracking()
                .Where(d => d.EmployeeId == userEmployeeCode.Value && d.FromDate <= today && d.ToDate >= today)
                .Select(d => d.DelegatorEmployee)
                .Distinct()
                .ToList();
        }

        public List<int> GetEmployeeCodesFullOptionByUserCode(int userCode)
        {
            // Runs the delegation query and then keeps only the codes, so it has the same
            // empty-result cases as GetEmployeesFullOptionByUserCode.
            return GetEmployeesFullOptionByUserCode(userCode).Select(e => e.EmployeeCode).ToList();
        }

        public List<Position> GetPositionByCods(List<string> positionCodes)
        {
            // Codes not present in the table are simply absent from the result; an empty list of
            // codes yields an empty list.
            return _context.Positions.AsNoTracking().Where(p => positionCodes.Contains(p.PositionCode)).ToList();
        }

        public List<WfRequestStatus> GetAllRequestStatus()
        {
            return _context.WfRequestStatuses.AsNoTracking().ToList();
        }

        public WfEmailTemplate GetEmailTemplateByCode(int emailTemplateCode)
        {
            return _context.WfEmailTemplates.AsNoTracking().FirstOrDefault(t => t.EmailTemplateCode == emailTemplateCode);
        }

        /// <summary>
        /// Uses the same wildcard and specificity rules as GetEmailTemplate: a set RequestTypeCode
        /// ranks above a set SubTypeCode, ties go to the lowest template code, and null is returned
        /// when nothing matches.
        /// </summary>
        public MobileNotificationTemplate GetTemplateByNotificationTypeForRequest(int notificationTemplateCode, int requestTypeCode, int subTypeCode = 0)
        {
            return _context.MobileNotificationTemplates.AsNoTracking()
                .Where(t => t.NotificationTemplateCode == notificationTemplateCode
                            && (t.RequestTypeCode == null || t.RequestTypeCode == requestTypeCode)
                            && (t.SubTypeCode == null || t.SubTypeCode == subTypeCode))
                .OrderByDescending(t => t.RequestTypeCode != null)
                .ThenByDescending(t => t.SubTypeCode != null)
                .ThenBy(t => t.MobileNotificationTemplateCode)
                .FirstOrDefault();
        }

        public bool CheckSignatureRefusedComentMandatory(int requestTypeId)
        {
            // False both when the flag is off and when no request type has this id.
            return _context.WfRequestTypes.Any(r => r.RequestTypeId == requestTypeId && r.SignatureRefusedComentMandatory);
        }

        public bool CheckSignatureApprovedComentMandatory(int requestTypeId)
        {
            return _context.WfRequestTypes.Any(r => r.RequestTypeId == requestTypeId && r.SignatureApprovedCommentMandatory);
        }

        public bool CheckAuthorization(int userCode, int privilegeCode)
        {
            // Any lets the database stop at the first group that grants the privilege.
            return GetUserPrivilegesQuery(userCode).Any(p => p == privilegeCode);
        }

        public List<int> GetUserPrivileges(int userCode)
        {
            // Distinct is needed because a user in several groups can receive the same privilege
            // through each of them.
            return GetUserPrivilegesQuery(userCode).Distinct().ToList();
        }

        /// <summary>
        /// Joins the user's group memberships to each group's privileges and returns an unexecuted
        /// query, so callers can add Any or Distinct before it runs.
        /// </summary>
        private IQueryable<int> GetUserPrivilegesQuery(int userCode)
        {
            return from userGroup in _context.SecurityUserGroups
                   join privilege in _context.SecurityGroupPrivileges on userGroup.SecurityGroupCode equals privilege.SecurityGroupCode
                   where userGroup.SecurityUserCode == userCode
                   select privilege.PrivilegeCode;
        }

        /// <summary>
        /// Both out values start as null, and at most one of them is set: the one belonging to the
        /// first rule that fails. An unknown request type passes with no restriction.
        /// </summary>
        public bool RequestDateIsValid(DateTime fromDate, DateTime toDate, int requestTypeId, out DateTime? dateRestricted, out DateTime? beforeDate)
        {
            dateRestricted = null;
            beforeDate = null;
            var requestType = _context.WfRequestTypes.AsNoTracking().FirstOrDefault(r => r.RequestTypeId == requestTypeId);
            if (requestType == null)
                return true;

            // Dates are compared without their time of day. For example, with
            // SubmitAfterRequestDate 5, fromDate on day 1 and toDate on day 7, day 7 is later than
            // day 6, so the check fails and dateRestricted becomes day 6.
            if (requestType.SubmitAfterRequestDate.HasValue && toDate.Date > fromDate.Date.AddDays(requestType.SubmitAfterRequestDate.Value))
            {
                dateRestricted = fromDate.Date.AddDays(requestType.SubmitAfterRequestDate.Value);
                return false;
            }

            // For example, with SubmitBeforRequestDate -3, toDate on day 10 and fromDate on day 5,
            // day 5 is earlier than day 7, so the check fails and beforeDate becomes day 7.
            if (requestType.SubmitBeforRequestDate.HasValue && fromDate.Date < toDate.Date.AddDays(requestType.SubmitBeforRequestDate.Value))
            {
                beforeDate = toDate.Date.AddDays(requestType.SubmitBeforRequestDate.Value);
                return false;
            }

            return true;
        }

        public bool CheckEmployeePrivilageRequest(int userCode, List<int> employeeCodes, string countryCode, int requestCategory)
        {
            // An unknown user is refused outright.
            var user = _context.SecurityUsers.AsNoTracking().FirstOrDefault(u => u.SecurityUserCode == userCode);
            if (user == null)
                return false;
            // A user with neither a linked employee nor a section may request for anyone.
            if (!user.EmployeeCode.HasValue && string.IsNullOrEmpty(user.SectionCode))
                return true;

            // The allowed set is the employees who delegated to this user today, plus the user's
            // own employee and members of the user's section; duplicates in it are harmless.
            var allowed = GetEmployeesFullOptionByUserCode(userCode).Select(e => e.EmployeeCode).ToList();
            if (user.EmployeeCode.HasValue)
                allowed.Add(user.EmployeeCode.Value);
            if (!string.IsNullOrEmpty(user.SectionCode))
                allowed.AddRange(_context.Employees.Where(e => e.SectionCode == user.SectionCode && employeeCodes.Contains(e.EmployeeCode)).Select(e => e.EmployeeCode));

            // Every requested employee must be in the allowed set; an empty employeeCodes list
            // passes because All is true for an empty sequence.
            return employeeCodes.All(allowed.Contains);
        }

        /// <summary>
        /// Reads ClosingDate of the monthly-effect request type; it is null when that type row is
        /// missing or its date is not set.
        /// </summary>
        private System.DateTime? MonthlyEffectClosingDate()
        {
            return _context.WfRequestTypes.Where(t => t.RequestTypeId == (int)RequestType.MonthlyEffectRequest)
                .Select(t => t.ClosingDate).FirstOrDefault();
        }

        public int GetClosingYear()
        {
            // Returns 0 when no closing date is recorded.
            return MonthlyEffectClosingDate()?.Year ?? 0;
        }

        /// <summary>
        /// The closing month within the given year: 12 when the year lies before the last closing,
        /// 0 when after it.
        /// </summary>
        public int GetClosingMonth(int closingYear)
        {
            var closingDate = MonthlyEffectClosingDate();
            // For example, with a closing date in month 6 of year Y: year Y+1 gives 0, year Y
            // gives 6 and year Y-1 gives 12. A missing closing date gives 0 for every year.
            if (!closingDate.HasValue || closingYear > closingDate.Value.Year)
                return 0;
            return closingYear < closingDate.Value.Year ? 12 : closingDate.Value.Month;
        }

        public Entities.Helpdesk.AppModule GetAppModuleById(int appModuleCode)
        {
            // Find returns an entity the context already tracks without querying, otherwise it
            // loads by primary key; the result is null when no module has this code.
            return _context.AppModules.Find(appModuleCode);
        }

    }
}
