/*
 * Publishes circulars and decisions and tracks who has read them. Admin reads go through Active
 * and ToDtos, which hide soft-deleted rows and pick the type name by the current language. Save
 * resolves the target employees once through GetFilterEmployeeCodes and, after the first commit,
 * mails them through SendCircularsDecisionMail. Employee-facing calls map a user id to an employee
 * code and work on the per-employee rows, whose IsRead flag MarkIsRead sets. Every write first
 * copies LogData onto the unit of work, and SendMailData can switch mailing off for a call.
 */
using AutoMapper;
using BLL.Workflow._IAppServices;
using BLL.Workflow._IAppServices.General;
using BLL.Workflow.Helper;
using DAL.Workflow;
using DAL.Workflow.Entities.General;
using Microsoft.EntityFrameworkCore;
using Models.CircularsDecision;
using Models.Workflow;
using Models.Workflow.General;
using Models.Workflow.Resource;
using SharedKernel.Global.Entities;
using SharedKernel.Global.Resource;
using DALTATO.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;

namespace BLL.Workflow.AppServices.General
{
    /// <summary>
    /// Circulars and decisions published to employees: each one goes to the active employees of
    /// its rule filter (to every active employee without one), who read it in the app.
    /// </summary>
    public class CircularsDecisionAppService : ICircularsDecisionAppService, ILogData, ISendMailData
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;

        /// <summary>
        /// given from controller filled with data to use it the repository layer 
        /// </summary>
        public LogData LogData { get; set; }

        /// <summary>
        /// When this is null, mail is sent. Only a value whose IsSendMail is false stops
        /// SendCircularsDecisionMail.
        /// </summary>
        public SendMailData SendMailData { get; set; }

        public CircularsDecisionAppService(IUnitOfWork unitOfWork,
            IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        /// <summary>
        /// The language is read anew on each access, so each call reflects the configuration at
        /// that moment.
        /// </summary>
        private static bool IsArabic => ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic;

        /// <summary>
        /// This is the base query for admin reads. It is untracked, and rows flagged IsDeleted are
        /// left out.
        /// </summary>
        private IQueryable<CircularsDecision> Active()
        {
            return _unitOfWork.CircularsDecisionRepo.GetAllQueryable().AsNoTracking().Where(x => !x.IsDeleted);
        }

        /// <summary>
        /// The language flag is read once into a local so the projection works with a plain value.
        /// Results are ordered newest decision date first and materialized here.
        /// </summary>
        private List<CircularsDecisionDto> ToDtos(IQueryable<CircularsDecision> query)
        {
            bool arabic = IsArabic;
            return query.OrderByDescending(x => x.DecisionDate).Select(x => new CircularsDecisionDto
            {
                CircularsDecisionCode = x.CircularsDecisionCode,
                CircularsDecisionTypeCode = x.CircularsDecisionTypeCode,
                CircularsDecisionTypeName = arabic ? x.CircularsDecisionTypeCodeNavigation.Arabic_Name : x.CircularsDecisionTypeCodeNavigation.Name,
                Subject = x.Subject,
                Details = x.Details,
                DecisionDate = x.DecisionDate,
                EmployeeRuleFilterCode = x.EmployeeRuleFilterCode,
                SendEmail = x.SendEmail
            }).ToList();
        }

        public CircularsDecisionDto GetById(int id)
        {
            // A missing or soft-deleted code gives an empty list, so null is returned.
            return ToDtos(Active().Where(x => x.CircularsDecisionCode == id)).FirstOrDefault();
        }

        public IList<CircularsDecisionDto> GetAll()
        {
            return ToDtos(Active());
        }

        /// <summary>
        /// Quick search matches the text in the subject or details; otherwise the type and dates
        /// that are given apply (both dates inclusive).
        /// </summary>
        public List<CircularsDecisionDto> GetAllSearch(CircularsDecisionSearch search)
        {
            var query = Active();

            // In quick-search mode the type and date filters are ignored, and empty quick text
            // lists every active circular.
            if (search.IsQuickSearch)
            {
                if (!string.IsNullOrEmpty(search.SrchQuickSearch))
                    query = query.Where(x => x.Subject.Contains(search.SrchQuickSearch) || x.Details.Contains(search.SrchQuickSearch));
            }
            else
            {
                if (search.SrchCircularsDecisionTypeCode.HasValue)
                    query = query.Where(x => x.CircularsDecisionTypeCode == search.SrchCircularsDecisionTypeCode);
                // The time part of the from-date is dropped, so the whole first day matches.
                if (search.SrchFromDate.HasValue)
                    query = query.Where(x => x.DecisionDate >= search.SrchFromDate.Value.Date);
                // The upper bound is the start of the day after SrchToDate, so any time on that
                // day still matches and the to-date is inclusive.
                if (search.SrchToDate.HasValue)
                    query = query.Where(x => x.DecisionDate < search.SrchToDate.Value.Date.AddDays(1));
            }

            return ToDtos(query);
        }

        /// <summary>
        /// An id of 0 publishes a new circular to the employees of its rule filter and mails them
        /// when it is to be mailed; any other id edits the circular, its employees staying as they
        /// are. Returns the circular's code.
        /// </summary>
        public int Save(CircularsDecisionDto model, int id = 0)
        {
            _unitOfWork.LogData = this.LogData;
            // With no LogData, the audit fields record user 0.
            int actionBy = this.LogData?.ActionBy ?? 0;

            if (id == 0)
            {
                var entity = _mapper.Map<CircularsDecision>(model);
                entity.CircularsDecisionCode = 0;
                entity.IsDeleted = false;
                // Only creation fields are filled for a new circular. The modification fields are
                // set by the edit path.
                entity.Audit = new CreateModify { CreatedBy = actionBy, CreationDate = DateTime.Now };
                // The recipients are fixed at creation from the filter as it stands now. Employees
                // who join the filter later are never added, and the edit path does not recompute
                // them.
                entity.CircularsDecisionEmployees = GetFilterEmployeeCodes(model.EmployeeRuleFilterCode)
                    .Select(code => new CircularsDecisionEmployee { EmployeeCode = code }).ToList();

                _unitOfWork.CircularsDecisionRepo.Add(entity);
                // The commit comes before mailing, because the mail reloads the circular and its
                // employee rows by the code that this commit assigns.
                _unitOfWork.Commit();

                if (entity.SendEmail)
                    SendCircularsDecisionMail(entity.CircularsDecisionCode);

                return entity.CircularsDecisionCode;
            }

            // The edit path updates the loaded row field by field. The rule filter code and the
            // employee rows are therefore left untouched, and a changed filter code in the model
            // has no effect. Setting SendEmail here sends no mail.
            var original = _unitOfWork.CircularsDecisionRepo.GetById(id);
            // A soft-deleted circular cannot be edited and reports no data, just like a missing
            // one.
            if (original == null || original.IsDeleted)
                throw new CustomException(CommonRes.MsgNoData);

            original.CircularsDecisionTypeCode = model.CircularsDecisionTypeCode;
            original.Subject = model.Subject;
            original.Details = model.Details;
            original.DecisionDate = model.DecisionDate;
            original.SendEmail = model.SendEmail;
            // Rows stored without audit data get creation fields first, so the modification fields
            // have an object to go on.
            original.Audit ??= new CreateModify { CreatedBy = actionBy, CreationDate = DateTime.Now };
            original.Audit.ModifiedBy = actionBy;
            original.Audit.ModificationDate = DateTime.Now;

            _unitOfWork.Commit();
            return id;
        }

        /// <summary>
        /// Deletes the circular with its employees; returns the number of rows deleted.
        /// </summary>
        public int Remove(int id)
        {
            _unitOfWork.LogData = this.LogData;

            // The circular is looked up without the IsDeleted filter, so soft-deleted circulars
            // can still be removed. Its employee rows are loaded along with it.
            var entity = _unitOfWork.CircularsDecisionRepo.GetAllQueryable().Include(x => x.CircularsDecisionEmployees)
                .FirstOrDefault(x => x.CircularsDecisionCode == id) ?? throw new CustomException(CommonRes.MsgNoData);

            _unitOfWork.CircularsDecisionRepo.Remove(entity);
            return _unitOfWork.Commit();
        }

        /// <summary>
        /// Marks the circular deleted: it stays stored but is no longer listed.
        /// </summary>
        public int SoftDelete(int id)
        {
            _unitOfWork.LogData = this.LogData;

            // There is no check for an earlier soft delete, so flagging an already deleted
            // circular again still succeeds.
            var entity = _unitOfWork.CircularsDecisionRepo.GetById(id) ?? throw new CustomException(CommonRes.MsgNoData);

            entity.IsDeleted = true;
            return _unitOfWork.Commit();
        }

        /// <summary>
        /// The employees of the circular, narrowed by employee and read state when given.
        /// </summary>
        public List<CircularsDecisionEmployeeGridDto> GetCircularsDecisionEmployeesSearch(CircularsDecisionEmployeeSearch search)
        {
            bool arabic = IsArabic;
            // Employee rows are read through the circular with no IsDeleted filter, so the
            // recipients of a soft-deleted circular are still listed.
            var employees = _unitOfWork.CircularsDecisionRepo.GetAllQueryable().AsNoTracking()
                .Where(x => x.CircularsDecisionCode == search.CircularsDecisionCode)
                .SelectMany(x => x.CircularsDecisionEmployees);

            if (search.SrchEmployeeCode.HasValue)
                employees = employees.Where(e => e.EmployeeCode == search.SrchEmployeeCode);
            if (search.SrchIsRead.HasValue)
                employees = employees.Where(e => e.IsRead == search.SrchIsRead.Value);

            // Rows are ordered by employee code, and the employee name is picked by the current
            // language.
            return employees.OrderBy(e => e.EmployeeCode).Select(e => new CircularsDecisionEmployeeGridDto
            {
                CircularsDecisionEmployeeCode = e.CircularsDecisionEmployeeCode,
                CircularsDecisionCode = e.CircularsDecisionCode,
                EmployeeCode = e.EmployeeCode,
                EmployeeName = arabic ? e.EmployeeCodeNavigation.Arabic_Name : e.EmployeeCodeNavigation.Name,
                IsRead = e.IsRead,
                ReadDate = e.ReadDate
            }).ToList();
        }

        public void ResendEmailCircularsDecision(int circularsDecisionCode)
        {
            // Only circulars that are not deleted can be re-sent. The mail switch in SendMailData
            // still applies.
            if (!Active().Any(x => x.CircularsDecisionCode == circularsDecisionCode))
                throw new CustomException(CommonRes.MsgNoData);

            SendCircularsDecisionMail(circularsDecisionCode);
        }

        /// <summary>
        /// How many circulars the user's employee has, and how many of them he has not read.
        /// </summary>
        public CircularsDecisionNotificationDto GetCircularsDecisionNotifications(int actionBy)
        {
            // The row query is not materialized, so each count runs on its own. For example, five
            // rows with two read give a total of 5 and an unread count of 3.
            var rows = EmployeeRows(actionBy);
            return new CircularsDecisionNotificationDto
            {
                TotalCount = rows.Count(),
                UnreadCount = rows.Count(e => !e.IsRead)
            };
        }

        /// <summary>
        /// The circulars of the user's employee, of one type when given, newest first.
        /// </summary>
        public List<CircularsDecisionOutPutDto> GetCircularsDecision(int actionBy, int? circularsDecisionTypeCode)
        {
            bool arabic = IsArabic;
            var rows = EmployeeRows(actionBy);

            // The type filter is applied on top of the employee's rows before ordering.
            if (circularsDecisionTypeCode.HasValue)
                rows = rows.Where(e => e.Decision.CircularsDecisionTypeCode == circularsDecisionTypeCode);

            return rows.OrderByDescending(e => e.Decision.DecisionDate).Select(e => new CircularsDecisionOutPutDto
            {
                CircularsDecisionCode = e.Decision.CircularsDecisionCode,
                CircularsDecisionTypeCode = e.Decision.CircularsDecisionTypeCode,
                CircularsDecisionTypeName = arabic ? e.Decision.CircularsDecisionTypeCodeNavigation.Arabic_Name : e.Decision.CircularsDecisionTypeCodeNavigation.Name,
                Subject = e.Decision.Subject,
                Details = e.Decision.Details,
                DecisionDate = e.Decision.DecisionDate,
                IsRead = e.IsRead
            }).ToList();
        }

        /// <summary>
        /// Marks the circular read by the user's employee.
        /// </summary>
        public void MarkIsRead(int actionBy, int circularsDecisionCode)
        {
            // The user id is mapped to the employee code that the recipient rows store.
            int? employeeCode = _unitOfWork.SecurityUserRepo.GetEmployeeCodeByUserId(actionBy);

            // The circular is looked up without the IsDeleted filter, and an unknown code throws
            // the no-data message.
            var entity = _unitOfWork.CircularsDecisionRepo.GetAllQueryable().Include(x => x.CircularsDecisionEmployees)
                .FirstOrDefault(x => x.CircularsDecisionCode == circularsDecisionCode) ?? throw new CustomException(CommonRes.MsgNoData);

            // Only unread rows are changed, so a second call keeps the first ReadDate.
            foreach (var row in entity.CircularsDecisionEmployees.Where(e => e.EmployeeCode == employeeCode && !e.IsRead))
            {
                row.IsRead = true;
                row.ReadDate = DateTime.Now;
            }

            // The commit runs even when no row matched.
            _unitOfWork.Commit();
        }

        /// <summary>
        /// The circulars published to the employee, narrowed by type and dates when given, each
        /// with whether he has read it.
        /// </summary>
        public List<CircularsDecisionDto> GetCircularsDecisionEmployee(GetCircularsDecisionEmployee search)
        {
            bool arabic = IsArabic;
            // The employee code is taken directly from the search, not from a user id. The date
            // bounds work as in GetAllSearch: the to-date is inclusive through the end of its day.
            var query = Active().SelectMany(x => x.CircularsDecisionEmployees, (x, e) => new { Decision = x, e.EmployeeCode, e.IsRead })
                .Where(x => x.EmployeeCode == search.EmployeeCode);

            if (search.CircularsDecisionTypeCode.HasValue)
                query = query.Where(x => x.Decision.CircularsDecisionTypeCode == search.CircularsDecisionTypeCode);
            if (search.FromDate.HasValue)
                query = query.Where(x => x.Decision.DecisionDate >= search.FromDate.Value.Date);
            if (search.ToDate.HasValue)
                query = query.Where(x => x.Decision.DecisionDate < search.ToDate.Value.Date.AddDays(1));

            return query.OrderByDescending(x => x.Decision.DecisionDate).Select(x => new CircularsDecisionDto
            {
                CircularsDecisionCode = x.Decision.CircularsDecisionCode,
                CircularsDecisionTypeCode = x.Decision.CircularsDecisionTypeCode,
                CircularsDecisionTypeName = arabic ? x.Decision.CircularsDecisionTypeCodeNavigation.Arabic_Name : x.Decision.CircularsDecisionTypeCodeNavigation.Name,
                Subject = x.Decision.Subject,
                Details = x.Decision.Details,
                DecisionDate = x.Decision.DecisionDate,
                EmployeeRuleFilterCode = x.Decision.EmployeeRuleFilterCode,
                SendEmail = x.Decision.SendEmail,
                IsRead = x.IsRead
            }).ToList();
        }

        /// <summary>
        /// A named class is used instead of an anonymous type so the query can be returned as
        /// IQueryable&lt;EmployeeRow&gt; and refined further by callers.
        /// </summary>
        private class EmployeeRow
        {
            public CircularsDecision Decision { get; set; }
            public bool IsRead { get; set; }
        }

        /// <summary>
        /// The circulars (not deleted) published to the employee of the user.
        /// </summary>
        private IQueryable<EmployeeRow> EmployeeRows(int actionBy)
        {
            int? employeeCode = _unitOfWork.SecurityUserRepo.GetEmployeeCodeByUserId(actionBy);
            // Each recipient row is paired with its circular, and only rows of this employee on
            // circulars that are not deleted are kept.
            return Active().SelectMany(x => x.CircularsDecisionEmployees, (x, e) => new { Decision = x, e.EmployeeCode, e.IsRead })
                .Where(x => x.EmployeeCode == employeeCode)
                .Select(x => new EmployeeRow { Decision = x.Decision, IsRead = x.IsRead });
        }

        /// <summary>
        /// The active employees of the rule filter: an employee is in it when any detail matches
        /// every column the detail fills. Without a filter, every active employee.
        /// </summary>
        private List<int> GetFilterEmployeeCodes(int? employeeRuleFilterCode)
        {
            // All active employees are loaded into memory, and the rule details are matched
            // against them there.
            var employees = _unitOfWork.EmployeeRepo.GetAllQueryable().AsNoTracking().Where(e => e.IsActive)
                .Select(e => new { e.EmployeeCode, e.DivisionCode, e.DepartmentCode, e.SectionCode, e.PositionCode, e.CostCenterCode }).ToList();

            if (!employeeRuleFilterCode.HasValue)
                return employees.Select(e => e.EmployeeCode).ToList();

            // A filter code with no details gives an empty detail list, and then Any matches
            // nobody, so the circular gets no recipients.
            var details = _unitOfWork.EmployeeRuleFilterDetailRepo.Find(d => d.EmployeeRuleFilterCode == employeeRuleFilterCode.Value).ToList();

            // A null column in a detail matches any value. For example, a detail with DivisionCode
            // 3 and every other column null matches each active employee in division 3. Several
            // details act as alternatives: an employee only needs to match one of them.
            return employees.Where(e => details.Any(d =>
                    (d.DivisionCode == null || d.DivisionCode == e.DivisionCode)
                    && (d.DepartmentCode == null || d.DepartmentCode == e.DepartmentCode)
                    && (d.SectionCode == null || d.SectionCode == e.SectionCode)
                    && (d.PositionCode == null || d.PositionCode == e.PositionCode)
                    && (d.CostCenterCode == null || d.CostCenterCode == e.CostCenterCode)
                    && (d.EmployeeCode == null || d.EmployeeCode == e.EmployeeCode)))
                .Select(e => e.EmployeeCode).ToList();
        }

        /// <summary>
        /// Mails the circular to its employees that have a mail address (blind copies), through the
        /// email settings of the config parameters. Nothing is sent when mail is switched off for
        /// the call or no employee has an address.
        /// </summary>
        private void SendCircularsDecisionMail(int circularsDecisionCode)
        {
            if (this.SendMailData != null && !this.SendMailData.IsSendMail)
                return;

            // The circular is reloaded with each recipient's employee record so their mail
            // addresses can be read. First throws if the code does not exist.
            var decision = _unitOfWork.CircularsDecisionRepo.GetAllQueryable().AsNoTracking()
                .Include(x => x.CircularsDecisionEmployees).ThenInclude(e => e.EmployeeCodeNavigation)
                .First(x => x.CircularsDecisionCode == circularsDecisionCode);

            // Blank addresses are dropped and duplicates are removed before trimming, so two
            // addresses differing only by surrounding spaces both stay. MailAddress throws on a
            // malformed address, which stops the whole send.
            var bcc = decision.CircularsDecisionEmployees
                .Select(e => e.EmployeeCodeNavigation?.EMail)
                .Where(m => !string.IsNullOrWhiteSpace(m))
                .Distinct()
                .Select(m => new MailAddress(m.Trim()))
                .ToList();
            if (bcc.Count == 0)
                return;

            // Single throws when any of the five mail keys is missing or repeated in the
            // email-settings category.
            var configSetting = _unitOfWork.ConfigParametersRepo.GetByCategory((int)CoreEnums.ConfigEnums.ConfigCategories.EmailSettings);
            var settings = new EmailSettings
            {
                HostName = configSetting.Single(p => p.ConfigKey == "MailHost").ConfigValue,
                UserName = configSetting.Single(p => p.ConfigKey == "MailUserName").ConfigValue,
                Password = configSetting.Single(p => p.ConfigKey == "MailPassword").ConfigValue,
                Port = configSetting.Single(p => p.ConfigKey == "MailPort").ConfigValue,
                DisplayName = configSetting.Single(p => p.ConfigKey == "MailSenderName").ConfigValue
            };

            // Every recipient goes as a blind copy. The circular's subject becomes the mail
            // subject and its details become the body.
            MessageService.SendMailWithEmbeddedImagesReminder(settings, null, null, bcc, null, decision.Subject, decision.Details);
        }
    }
}
