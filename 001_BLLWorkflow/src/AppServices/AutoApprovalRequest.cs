/*
 * Quartz job that, for every branch of the configured client, auto-approves workflow request
 * signatures that have waited past a configured number of days and emails reminders about pending
 * requests to the approvers and to a higher-level employee. Execute points the static connection
 * manager at each branch in turn and opens a fresh DI scope. It stores that scope's unit of work,
 * template engine, helper functions and common app service in instance fields, then runs
 * AutoApprove, SendReminderFirstLevel and SendReminderUpLevel in that order. Each reminder path
 * has two stages: a SendPendingRequest method writes WfEmailNotification rows flagged
 * PendingForSent, and the calling method reads pending rows back, renders a Razor template, mails
 * it and clears the flag on success. The instance fields are overwritten for each branch, so the
 * private methods work only while Execute is inside that branch's iteration.
 */
using Models.Workflow;
using Quartz;
using System.Collections.Generic;
using Models.Workflow.Resource;
using BLL.Workflow.Helper;
using System.Threading.Tasks;
using System;
using System.Linq;
using BLL.Workflow._IAppServices;
using System.Net.Mail;
using Microsoft.Extensions.DependencyInjection;
using DAL.Workflow;
using Microsoft.Extensions.Configuration;

namespace BLL.Workflow.AppServices
{
    /// <summary>
    /// Constructed with only a scope factory and configuration; every data-access and service
    /// dependency is resolved inside Execute from a branch scope rather than injected here.
    /// </summary>
    public class AutoApprovalRequest : IJob
    {
        /// <summary>
        /// Resolved from the current branch scope; supplies the pending request-signature lists
        /// that drive both the reminders and auto-approval.
        /// </summary>
        IWfCommonAppService _wfCommonAppService;

        /// <summary>
        /// Unit of work for the branch being processed; reassigned on each iteration and used by
        /// every private method for reads, inserts, edits and commits.
        /// </summary>
        private DAL.Workflow.IUnitOfWork _unitOfWork;

        /// <summary>
        /// Renders email template bodies against NotificationFirstLevelFields and
        /// NotificationUpLevelFields objects.
        /// </summary>
        private BLL.Workflow.Helper.IRazorTemplateEngine _razorTemplateEngine;

        /// <summary>
        /// Built by hand for each branch from the same scope's unit of work, mapper and template
        /// engine; used to turn an employee-type lookup into an employee that carries a user id.
        /// </summary>
        private WFCommonRequestFunctions _wFCommonRequestFunctions;

        /// <summary>
        /// Used to create one tenant-lookup scope and one scope per branch, so each branch resolves
        /// its own scoped services.
        /// </summary>
        private readonly IServiceScopeFactory _serviceScopeFactory;
        /// <summary>
        /// Read for the ERP physical path and the client code at the start of each run.
        /// </summary>
        private readonly IConfiguration _configuration;

        public AutoApprovalRequest(IServiceScopeFactory serviceScopeFactory, IConfiguration configuration)
        {
            _serviceScopeFactory = serviceScopeFactory;
            _configuration = configuration;
        }

        /// <summary>
        /// Runs on each Quartz trigger. The settings reads and the tenant lookup here sit outside
        /// any try, so a failure there ends the run. A failure inside one branch's work is caught,
        /// and the loop moves on to the next branch.
        /// </summary>
        public async Task Execute(IJobExecutionContext context)
        {
            DAL.Workflow.ApplicationContext.AppConfiguration.ErpPhysicalPath = _configuration.GetValue<string>("ConnectionData:ErpPhysicalPath");
            // Convert.ToInt32 turns a missing setting (null) into 0 and throws FormatException for
            // non-numeric text.
            var ClientCode = Convert.ToInt32( _configuration.GetValue<string>("ConnectionData:ClientCode"));
            using var tenantScope = _serviceScopeFactory.CreateScope();
             var tenantResolver = tenantScope.ServiceProvider.GetRequiredService<DAL.Workflow.IRepositories.ITenantResolver>();
            // Each branch record carries the server and database names for both the application
            // database and the payroll database of this client.
            var branches = await tenantResolver.GetBranchLstAsync(ClientCode);
            foreach (var Branch in branches)
            {
                // A new scope for each branch; the using declaration disposes it at the end of
                // each loop pass, including passes that end through continue.
                using var scope = _serviceScopeFactory.CreateScope();

                // The static connection manager is set before any service is resolved from the new
                // scope, so anything created afterwards that reads these static values sees this
                // branch. Because the values are static, they are shared with anything else that
                // reads them during the run.
                DAL.Workflow.ApplicationContext.ConnectionManager.BranchId = Branch.BranchId;
                DAL.Workflow.ApplicationContext.ConnectionManager.dbServer = Branch.ServerName;
                DAL.Workflow.ApplicationContext.ConnectionManager.dbName = Branch.DataBaseName;
                DAL.Workflow.ApplicationContext.ConnectionManager.PayrollDataBaseName = Branch.PayrollDataBaseName;
                DAL.Workflow.ApplicationContext.ConnectionManager.PayrollServerName = Branch.PayrollServerName;
                DAL.Workflow.ApplicationContext.ConnectionManager.ClientCode = Branch.ClientCode;

                // Both calls come after all the assignments above because they build the
                // connection strings from those static values.
                DAL.Workflow.ApplicationContext.ConnectionManager.SetAppConnectionString();
                DAL.Workflow.ApplicationContext.ConnectionManager.SetPayrollConnectionString();

                // Overwrites the shared fields so the private methods below act on this branch's
                // scope.
                _unitOfWork = scope.ServiceProvider.GetRequiredService<DAL.Workflow.IUnitOfWork>();
                _razorTemplateEngine = scope.ServiceProvider.GetRequiredService<BLL.Workflow.Helper.IRazorTemplateEngine>();
                var _mapper = scope.ServiceProvider.GetRequiredService<AutoMapper.IMapper>();

                _wFCommonRequestFunctions = new WFCommonRequestFunctions(_unitOfWork, _mapper, _razorTemplateEngine);
                _wfCommonAppService = scope.ServiceProvider.GetRequiredService<IWfCommonAppService>();

                try
                {
                    // Setup rows hold the auto-approval and reminder settings per request type;
                    // with none, this branch has nothing to do and is skipped.
                    var sendEmailSetupList = _unitOfWork.RequestTypeRepo.GetAllSendNotificationEmailSetup().ToList();

                    if (sendEmailSetupList.Count == 0)
                        continue;

                    // Order is auto-approval, then first-level reminders, then up-level reminders.
                    // Each of these methods catches its own exceptions, so a failure in one does
                    // not stop the next.
                    AutoApprove(sendEmailSetupList, scope);
                    SendReminderFirstLevel(sendEmailSetupList);
                    SendReminderUpLevel(sendEmailSetupList);
                }
                catch (Exception ex)
                {
                    // Reached mainly when reading the setup rows fails, because the three methods
                    // above catch their own errors; the branch is then skipped.
                    continue;
                }
            }

        }

        /// <summary>
        /// Second reminder stage for setups without auto-approval. It queues up-level notification
        /// rows, then mails the up-level pending rows, grouping rows that share the same recipient,
        /// CC and BCC strings into one message. That message's body is the template rendered once
        /// per row.
        /// </summary>
        private void SendReminderUpLevel(List<DAL.Workflow.Entities.WFSendEmailSetup> sendEmailSetupList)
        {
            try
            {
                // Setups marked for auto-approval are excluded here even when their day count is
                // zero, in which case AutoApprove skips them as well.
                var sendEmailSetups = sendEmailSetupList.Where(p => p.AutoApprovalRequest == false).ToList();
                if (sendEmailSetups == null || sendEmailSetups.Count == 0)
                    return;

                foreach (var sendEmailSetup in sendEmailSetups)
                {
                    // Queues rows for this setup's request type before the pending list is read
                    // below.
                    SendPendingRequestUpLevel(sendEmailSetup, sendEmailSetup.RequestTypeId);


                    // The template and pending list are read inside the setup loop, so with
                    // several setups the list is read again after each setup's rows are added.
                    var emailTemplate = _unitOfWork.WfCommenRepo.GetEmailTemplate((int)EmailType.ReminderWaitingUpLevel, null, null, 0, 0);
                    List<DAL.Workflow.Entities.General.WfEmailNotification> upLevelNotificationList = _unitOfWork.EmailNotificationRepo.GetUpLevelPendingList();

                    // Tracks rows already placed in a group, so a later row of the same group is
                    // not mailed a second time.
                    List<DAL.Workflow.Entities.General.WfEmailNotification> emailNotificationsSent = new List<DAL.Workflow.Entities.General.WfEmailNotification>();

                    foreach (var emailNotification in upLevelNotificationList)
                    {
                        if (emailNotificationsSent.Contains(emailNotification))
                            continue;
                        var emailNotifications = new List<DAL.Workflow.Entities.General.WfEmailNotification>();

                        // The group always contains the current row, since its own To, CC and BCC
                        // values match. Example: rows A and B both go to user 5 with CC "7" and no
                        // BCC, and row C goes to user 9. This gives two mails: A and B together
                        // when A is reached, B skipped on its turn, then C alone.
                        var emailnotificationExits = upLevelNotificationList.Where(p => p.SendToUserCode == emailNotification.SendToUserCode
                                         && p.CcUsers == emailNotification.CcUsers && p.BccUsers == emailNotification.BccUsers).ToList();

                        if (emailnotificationExits.Count > 0)
                            emailNotifications.AddRange(emailnotificationExits);

                        emailNotificationsSent.AddRange(emailNotifications);

                        // The hour threshold shown in the mail comes from the current setup.
                        double PendingFromHourCount = sendEmailSetup.ToUpLevelUserAfterHourCount;

                        // The request type names come from the group's first row and are used for
                        // every row rendered in it. FirstOrDefault returns null when no type
                        // matches, and the property reads below would then throw, ending this
                        // method through its catch.
                        DAL.Workflow.Entities.WfRequestType requestType = _unitOfWork.RequestTypeRepo.GetAllTypeQueryable().Where(r => r.RequestTypeId == emailNotification.RequestTypeCode).FirstOrDefault();

                        string MailContentListUp = string.Empty;

                        foreach (var emailNotificationExit in emailNotifications)
                        {
                            // A null PendingOnEmployeeCode becomes id 0; if no employee is found,
                            // the name fields are left null.
                            var Emp = _unitOfWork.EmployeeRepo.GetById(emailNotificationExit.PendingOnEmployeeCode ?? 0);

                            var fields = new NotificationUpLevelFields
                            {
                                PendingCount = (emailNotificationExit.PendingCount).ToString(),
                                RequestName = requestType.RequestTypeNameEn,
                                RequestNameAr = requestType.RequestTypeName,
                                PendingFromHourCount = PendingFromHourCount.ToString(),
                                PendingOnEmployee = Emp?.Name,
                                PendingOnEmployeeAr = Emp?.ArabicName
                            };

                            // Each row adds one rendered block preceded by a newline, so the
                            // message lists one entry per row in the group.
                            MailContentListUp += Environment.NewLine + _razorTemplateEngine.RazorParse(emailTemplate.Body, fields);
                        }

                        var toUsers = new List<int>();
                        toUsers.Add(emailNotification.SendToUserCode);

                        List<MailAddress> toMailingList = _unitOfWork.WfCommenRepo.GetToMailingList(toUsers);

                        List<int> ccUserCodeList = new List<int>();
                        List<int> bccUserCodeList = new List<int>();
                        if (!string.IsNullOrEmpty(emailNotification.BccUsers))
                        {
                            // The CC and BCC columns hold comma-separated user ids written by
                            // SendPendingRequestUpLevel; int.Parse throws on any non-numeric
                            // piece, and the outer catch then ends this method.
                            bccUserCodeList = emailNotification.BccUsers.Split(',').Select(int.Parse).ToList();
                        }
                        if (!string.IsNullOrEmpty(emailNotification.CcUsers))
                        {
                            ccUserCodeList = emailNotification.CcUsers.Split(',').Select(int.Parse).ToList();
                        }

                        // Empty id lists are passed along as well; only the To list decides
                        // whether the mail is sent.
                        List<MailAddress> ccUsers = _unitOfWork.WfCommenRepo.GetToMailingList(ccUserCodeList);

                        List<MailAddress> bccUsers = _unitOfWork.WfCommenRepo.GetToMailingList(bccUserCodeList);

                        // With no address for the recipient, nothing is sent and the group's rows
                        // stay flagged PendingForSent.
                        if (toMailingList != null && toMailingList.Any())
                        {
                            // SMTP settings are reread for every group. Single throws if a key is
                            // missing or appears twice, and that exception ends the method.
                            var configSetting = _unitOfWork.ConfigParametersRepo.GetByCategory((int)Models.Workflow.Resource.CoreEnums.ConfigEnums.ConfigCategories.EmailSettings);

                            var mailHost = configSetting.Single(p => p.ConfigKey == "MailHost").ConfigValue;
                            var mailUserName = configSetting.Single(p => p.ConfigKey == "MailUserName").ConfigValue;
                            var mailPassword = configSetting.Single(p => p.ConfigKey == "MailPassword").ConfigValue;
                            var mailPort = configSetting.Single(p => p.ConfigKey == "MailPort").ConfigValue;
                            var senderName = configSetting.Single(p => p.ConfigKey == "MailSenderName").ConfigValue;

                            // Only a true result from the sender changes the stored rows.
                            var sent = MessageService.SendMailWithEmbeddedImagesReminder(new EmailSettings
                            {
                                UserName = mailUserName,
                                HostName = mailHost,
                                Password = mailPassword,
                                Port = mailPort,
                                DisplayName = senderName
                            }, toMailingList, ccUsers, bccUsers, null, emailTemplate.Subject, MailContentListUp);

                            if (sent)
                            {
                                // Every row of the group is marked sent and committed one at a
                                // time, so a failure partway leaves the earlier rows already
                                // saved.
                                foreach (var emailNotificationObj in emailNotifications)
                                {
                                    emailNotificationObj.PendingForSent = false;
                                    emailNotificationObj.SendEmailDate = DateTime.Now;
                                    _unitOfWork.EmailNotificationRepo.Edit(emailNotificationObj.EmailNotificationCode, emailNotificationObj);
                                    _unitOfWork.Commit();
                                }

                            }
                        }
                    }

                }

            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// For each approver, finds the pending requests of one type whose last signature is at
        /// least ToUpLevelUserAfterHourCount hours old. It stores one level-2 notification row
        /// addressed to that approver's higher-level employee, with CC and BCC users resolved from
        /// the setup's user-type lists.
        /// </summary>
        private void SendPendingRequestUpLevel(DAL.Workflow.Entities.WFSendEmailSetup sendEmailSetup, int requestTypeId)
        {
            try
            {
                double ToUpLevelUserAfterHourCount = sendEmailSetup.ToUpLevelUserAfterHourCount;
                int ToUpLevelUserTypeCode = sendEmailSetup.ToUpLevelUserTypeCode;
                var UpLevelCC = sendEmailSetup.UpLevelCC;
                var UpLevelBcc = sendEmailSetup.UpLevelBcc;

                var resultSet = new List<int>();

                List<Models.Workflow.NotificationRequestDto> requestSigLst = _wfCommonAppService.GetPendingRequestSigLstByUser(requestTypeId, false);

                // Entries are grouped by UserId, producing at most one notification row per user.
                foreach (var userId in requestSigLst.Select(s => s.UserId).Distinct().ToList())
                {
                    bool SendToUpLevel = false;
                    string RequestIds = string.Empty;
                    int PendingCount = 0;

                    foreach (var item in requestSigLst.Where(p => p.UserId == userId).ToList())
                    {
                        // Entries without a last signature date cannot be aged and are ignored.
                        if (item.LastSignatureDate == null)
                            continue;

                        // Elapsed hours use local time. Example: with a threshold of 24, requests
                        // 12 and 15 were last signed 30 and 10 hours ago. Only 12 qualifies,
                        // giving RequestIds "12," and PendingCount 1.
                        var hours = (DateTime.Now - item.LastSignatureDate.Value).TotalHours;

                        if (hours >= ToUpLevelUserAfterHourCount)
                        {
                            RequestIds += item.RequestId.ToString() + ",";
                            PendingCount++;
                            SendToUpLevel = true;
                        }
                    }

                    if (SendToUpLevel)
                    {
                        string BccUsers = "";
                        string CcUsers = "";
                        int SendToUpLevelUserCode = 0;

                        // The escalation target is the employee of type ToUpLevelUserTypeCode
                        // found from this approver's employee record; when the user has no
                        // employee code, the target stays 0.
                        var user = _unitOfWork.SecurityUserRepo.GetById(userId);

                        if (user != null)
                        {
                            if (user.EmployeeCode != null)
                            {

                                var UpEmpObj = _wFCommonRequestFunctions.GetEmployeeByUserType(_unitOfWork.EmployeeRepo.GetEmployeeType(user.EmployeeCode.GetValueOrDefault(), ToUpLevelUserTypeCode, null),
                                             ToUpLevelUserTypeCode, null);

                                // With no matching higher-level employee, no row is written for
                                // this approver; continue moves to the next user.
                                if (UpEmpObj == null) continue;

                                SendToUpLevelUserCode = UpEmpObj.UserId;
                            }
                        }

                        // UpLevelCC holds comma-separated user type codes. Each is resolved
                        // relative to the approver's employee, types with no match are dropped,
                        // and the found user ids are joined with commas. Example: "3,4" where only
                        // type 4 resolves, to user 88, gives "88".
                        if (!string.IsNullOrEmpty(UpLevelCC))
                        {
                            if (user.EmployeeCode != null)
                            {

                                List<int> UpLevelCCUserTypes = UpLevelCC.Split(',').Select(int.Parse).ToList();
                                foreach (var UpLevelCCUserType in UpLevelCCUserTypes)
                                {
                                    var UpEmpObj = _wFCommonRequestFunctions.GetEmployeeByUserType(_unitOfWork.EmployeeRepo.GetEmployeeType(user.EmployeeCode.GetValueOrDefault(), UpLevelCCUserType, null),
                                         UpLevelCCUserType, null);

                                    if (UpEmpObj != null)
                                        CcUsers += UpEmpObj.UserId.ToString() + ",";

                                }

                                // Strips the trailing comma left by the loop.
                                if (!string.IsNullOrEmpty(CcUsers))
                                    CcUsers = CcUsers.Substring(0, CcUsers.Length - 1);
                            }
                        }

                        // BCC is built the same way, from UpLevelBcc.
                        if (!string.IsNullOrEmpty(UpLevelBcc))
                        {
                            if (user.EmployeeCode != null)
                            {
                                List<int> UpLevelBccUserTypes = UpLevelBcc.Split(',').Select(int.Parse).ToList();
                                foreach (var UpLevelBccUserType in UpLevelBccUserTypes)
                                {
                                    var UpEmpObj = _wFCommonRequestFunctions.GetEmployeeByUserType(_unitOfWork.EmployeeRepo.GetEmployeeType(user.EmployeeCode.GetValueOrDefault(), UpLevelBccUserType, null),
                                         UpLevelBccUserType, null);
                                    if (UpEmpObj != null)
                                        BccUsers += UpEmpObj.UserId.ToString() + ",";

                                }

                                if (!string.IsNullOrEmpty(BccUsers))
                                    BccUsers = BccUsers.Substring(0, BccUsers.Length - 1);
                            }
                        }
                        // RequestIds is non-empty here because SendToUpLevel is only set after an
                        // id is appended, so removing the last character drops just the trailing
                        // comma.
                        RequestIds = RequestIds.Substring(0, RequestIds.Length - 1);

                        var emailNotification = new DAL.Workflow.Entities.General.WfEmailNotification();
                        emailNotification.NotificationDate = DateTime.Now;
                        emailNotification.RequestTypeCode = requestTypeId;
                        emailNotification.RequestCodes = RequestIds;

                        emailNotification.PendingCount = PendingCount;
                        emailNotification.PendingForSent = true;
                        emailNotification.SendToUserCode = SendToUpLevelUserCode;
                        emailNotification.BccUsers = BccUsers;
                        emailNotification.CcUsers = CcUsers;
                        // SendToLevel 2 distinguishes these rows from the level-1 rows written by
                        // SendPendingRequestFirstLevel. PendingOnEmployeeCode records the
                        // approver's employee, whose name SendReminderUpLevel puts in the mail.
                        emailNotification.SendToLevel = 2;
                        emailNotification.PendingOnEmployeeCode = user.EmployeeCode;


                        // Each row is committed on its own, so rows for earlier users remain saved
                        // if a later user throws.
                        _unitOfWork.EmailNotificationRepo.Add(emailNotification);
                        _unitOfWork.Commit();
                    }
                }
            }
            catch (Exception ex)
            {

            }

        }

        /// <summary>
        /// First reminder stage. During the clock hours listed in FLevelHoursRepeatReminder it
        /// queues first-level rows; on every run it then mails each first-level pending row as a
        /// separate message.
        /// </summary>
        private void SendReminderFirstLevel(List<DAL.Workflow.Entities.WFSendEmailSetup> sendEmailSetupList)
        {


            try
            {
                var sendEmailSetups = sendEmailSetupList.Where(p => p.AutoApprovalRequest == false).ToList();
                if (sendEmailSetups == null || sendEmailSetups.Count == 0)
                    return;

                foreach (var sendEmailSetup in sendEmailSetups)
                {
                    // Hours are compared with DateTime.Now.Hour (0 to 23, local). Example: "9,14"
                    // queues rows on any run between 14:00 and 14:59, so every run within a listed
                    // hour queues again.
                    List<int> hoursList = sendEmailSetup.FLevelHoursRepeatReminder.Split(',').Select(int.Parse).ToList();
                    bool isSentHour = false;
                    foreach (var hour in hoursList)
                    {
                        if (DateTime.Now.Hour == hour)
                        {
                            isSentHour = true;
                            break;
                        }
                    }
                    if (isSentHour == true)
                        SendPendingRequestFirstLevel(sendEmailSetup, sendEmailSetup.RequestTypeId);

                    // Sending does not depend on the hour check; pending rows are read and mailed
                    // on every run.
                    List<DAL.Workflow.Entities.General.WfEmailNotification> firstLevelNotificationList = _unitOfWork.EmailNotificationRepo.GetFirstLevelPendingList();

                    var emailTemplate = _unitOfWork.WfCommenRepo.GetEmailTemplate((int)EmailType.ReminderWaitingFirstLevel, null, null, 0, 0);

                    foreach (var emailNotification in firstLevelNotificationList)
                    {
                        // The hour window shown in the mail comes from the current setup's
                        // FLevelFromHourCount and FLevelToHourCount.
                        double PendingFromHourCount = sendEmailSetup.FLevelFromHourCount;
                        double PendingToHourCount = sendEmailSetup.FLevelToHourCount;

                        DAL.Workflow.Entities.WfRequestType requestType = _unitOfWork.RequestTypeRepo.GetAllTypeQueryable().Where(r => r.RequestTypeId == emailNotification.RequestTypeCode).FirstOrDefault();

                        var fields = new NotificationFirstLevelFields
                        {
                            PendingCount = (emailNotification.PendingCount).ToString(),
                            RequestName = requestType.RequestTypeNameEn,
                            RequestNameAr = requestType.RequestTypeName,
                            PendingFromHourCount = PendingFromHourCount.ToString(),
                            PendingToHourCount = PendingToHourCount.ToString(),
                        };

                        // Unlike the up-level path, each row produces its own message with a
                        // single rendered body.
                        var mailBody = _razorTemplateEngine.RazorParse(emailTemplate.Body, fields);

                        var toUsers = new List<int>();
                        toUsers.Add(emailNotification.SendToUserCode);

                        List<MailAddress> toMailingList = _unitOfWork.WfCommenRepo.GetToMailingList(toUsers);

                        List<int> ccUserCodeList = new List<int>();
                        List<int> bccUserCodeList = new List<int>();
                        if (!string.IsNullOrEmpty(emailNotification.BccUsers))
                        {
                            bccUserCodeList = emailNotification.BccUsers.Split(',').Select(int.Parse).ToList();
                        }
                        if (!string.IsNullOrEmpty(emailNotification.CcUsers))
                        {
                            ccUserCodeList = emailNotification.CcUsers.Split(',').Select(int.Parse).ToList();
                        }

                        List<MailAddress> ccUsers = _unitOfWork.WfCommenRepo.GetToMailingList(ccUserCodeList);

                        List<MailAddress> bccUsers = _unitOfWork.WfCommenRepo.GetToMailingList(bccUserCodeList);

                        if (toMailingList != null && toMailingList.Any())
                        {
                            var configSetting = _unitOfWork.ConfigParametersRepo.GetByCategory((int)Models.Workflow.Resource.CoreEnums.ConfigEnums.ConfigCategories.EmailSettings);

                            var mailHost = configSetting.Single(p => p.ConfigKey == "MailHost").ConfigValue;
                            var mailUserName = configSetting.Single(p => p.ConfigKey == "MailUserName").ConfigValue;
                            var mailPassword = configSetting.Single(p => p.ConfigKey == "MailPassword").ConfigValue;
                            var mailPort = configSetting.Single(p => p.ConfigKey == "MailPort").ConfigValue;
                            var senderName = configSetting.Single(p => p.ConfigKey == "MailSenderName").ConfigValue;

                            var sent = MessageService.SendMailWithEmbeddedImagesReminder(new EmailSettings
                            {
                                UserName = mailUserName,
                                HostName = mailHost,
                                Password = mailPassword,
                                Port = mailPort,
                                DisplayName = senderName
                            }, toMailingList, ccUsers, bccUsers, null, emailTemplate.Subject, mailBody);

                            // Only a successful send clears PendingForSent and stamps
                            // SendEmailDate; rows whose send fails keep their flag.
                            if (sent)
                            {
                                emailNotification.PendingForSent = false;
                                emailNotification.SendEmailDate = DateTime.Now;
                                _unitOfWork.EmailNotificationRepo.Edit(emailNotification.EmailNotificationCode, emailNotification);
                                _unitOfWork.Commit();
                            }
                        }
                    }


                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// For each approver, collects the pending requests of one type whose last-signature age in
        /// hours falls inside the inclusive FLevelFromHourCount to FLevelToHourCount window. It
        /// stores one level-1 notification row addressed to the approver, with CC and BCC users
        /// resolved from the setup's user-type lists.
        /// </summary>
        private void SendPendingRequestFirstLevel(DAL.Workflow.Entities.WFSendEmailSetup sendEmailSetup, int requestTypeId)
        {
            try
            {
                double PendingFromHourCount = sendEmailSetup.FLevelFromHourCount;
                double PendingToHourCount = sendEmailSetup.FLevelToHourCount;
                var FLevelCC = sendEmailSetup.FLevelCC;
                var FLevelBcc = sendEmailSetup.FLevelBcc;


                var resultSet = new List<int>();

                #region "Get All Pending Requests By User"

                List<Models.Workflow.NotificationRequestDto> requestSigLst = _wfCommonAppService.GetPendingRequestSigLstByUser(requestTypeId, false);

                foreach (var userId in requestSigLst.Select(s => s.UserId).Distinct().ToList())
                {
                    bool SendToFirstLevel = false;
                    string RequestIds = string.Empty;
                    int PendingCount = 0;

                    foreach (var item in requestSigLst.Where(p => p.UserId == userId).ToList())
                    {
                        if (item.LastSignatureDate == null)
                            continue;

                        var hours = (DateTime.Now - item.LastSignatureDate.Value).TotalHours;

                        // Both ends are inclusive. Example: with a window of 24 to 48, requests
                        // last signed 24, 30 and 50 hours ago give two matches and PendingCount 2.
                        if (hours >= PendingFromHourCount && hours <= PendingToHourCount)
                        {
                            RequestIds += item.RequestId.ToString() + ",";
                            PendingCount++;
                            SendToFirstLevel = true;
                        }
                    }

                    if (SendToFirstLevel)
                    {
                        string BccUsers = "";
                        string CcUsers = "";

                        // No escalation target is looked up on this path; the mail goes to the
                        // approver, and the CC and BCC types are resolved from the approver's own
                        // employee record.
                        var user = _unitOfWork.SecurityUserRepo.GetById(userId);

                        if (!string.IsNullOrEmpty(FLevelCC))
                        {
                            if (user.EmployeeCode != null)
                            {
                                // FLevelCC holds comma-separated user type codes; types with no
                                // matching employee are dropped, and the found user ids are joined
                                // with commas.
                                List<int> CCUserTypes = FLevelCC.Split(',').Select(int.Parse).ToList();
                                foreach (var CCUserType in CCUserTypes)
                                {
                                    var Emp_CC_Push = _wFCommonRequestFunctions.GetEmployeeByUserType(_unitOfWork.EmployeeRepo.GetEmployeeType(user.EmployeeCode.GetValueOrDefault(), CCUserType, null),
                                        CCUserType, null);

                                    if (Emp_CC_Push != null)
                                        CcUsers += Emp_CC_Push.UserId.ToString() + ",";

                                }

                                if (!string.IsNullOrEmpty(CcUsers))
                                    CcUsers = CcUsers.Substring(0, CcUsers.Length - 1);
                            }
                        }

                        if (!string.IsNullOrEmpty(FLevelBcc))
                        {
                            if (user.EmployeeCode != null)
                            {
                                List<int> BccUserTypes = FLevelBcc.Split(',').Select(int.Parse).ToList();
                                foreach (var BccUserType in BccUserTypes)
                                {
                                    var Emp_BCC_Push = _wFCommonRequestFunctions.GetEmployeeByUserType(_unitOfWork.EmployeeRepo.GetEmployeeType(user.EmployeeCode.GetValueOrDefault(), BccUserType, null),
                                        BccUserType, null);
                                    if (Emp_BCC_Push != null)
                                        BccUsers += Emp_BCC_Push.UserId.ToString() + ",";

                                }

                                if (!string.IsNullOrEmpty(BccUsers))
                                    BccUsers = BccUsers.Substring(0, BccUsers.Length - 1);
                            }
                        }

                        // Non-empty because SendToFirstLevel is only set after an id is appended,
                        // so only the trailing comma is removed.
                        RequestIds = RequestIds.Substring(0, RequestIds.Length - 1);

                        var emailNotification = new DAL.Workflow.Entities.General.WfEmailNotification();
                        emailNotification.NotificationDate = DateTime.Now;
                        emailNotification.RequestTypeCode = requestTypeId;
                        emailNotification.RequestCodes = RequestIds;

                        emailNotification.PendingCount = PendingCount;
                        emailNotification.PendingForSent = true;
                        // Addressed to the approver; PendingOnEmployeeCode is not set on level-1
                        // rows.
                        emailNotification.SendToUserCode = userId;
                        emailNotification.BccUsers = BccUsers;
                        emailNotification.CcUsers = CcUsers;

                        emailNotification.SendToLevel = 1;

                        _unitOfWork.EmailNotificationRepo.Add(emailNotification);
                        _unitOfWork.Commit();
                    }



                    #endregion
                }

            }
            catch (Exception ex)
            {

            }



        }

        /// <summary>
        /// For each setup with AutoApprovalRequest true and a positive AutoApprovalDaysCount,
        /// auto-approves the pending signatures whose last signature is at least that many calendar
        /// days old. Each setup has its own try, so a failure for one request type does not stop
        /// the others.
        /// </summary>
        private void AutoApprove(List<DAL.Workflow.Entities.WFSendEmailSetup> sendEmailSetupList, IServiceScope scope)
        {


            sendEmailSetupList.Where(p => p.AutoApprovalRequest == true
                                        && p.AutoApprovalDaysCount.GetValueOrDefault() > 0).ToList().ForEach(x =>
                                        {
                                            try
                                            {
                                                var notificationRequestSigLst = _wfCommonAppService.GetPendingRequestSigLstByUser(x.RequestTypeId, true);

                                                if (notificationRequestSigLst.Count > 0)
                                                {
                                                    // Compares dates only, ignoring time of day.
                                                    // Example: with 3 days, a request last signed on a
                                                    // Monday at 17:00 qualifies on any run from Thursday
                                                    // 00:00 onward. Entries without a last signature
                                                    // date are excluded.
                                                    notificationRequestSigLst = notificationRequestSigLst.
                   Where(w => w.LastSignatureDate.HasValue &&
                   DateTime.Now.Date >= w.LastSignatureDate.Value.AddDays(x.AutoApprovalDaysCount.GetValueOrDefault()).Date).ToList();


                                                }
                                                // AutoApprovalSig reads element 0, so it is only
                                                // called with a non-empty list.
                                                if (notificationRequestSigLst.Count > 0)
                                                {
                                                    AutoApprovalSig(notificationRequestSigLst, scope);
                                                }
                                            }
                                            catch (Exception ex)
                                            {

                                            }
                                        });
        }


        /// <summary>
        /// Builds one approval signature and passes it, together with all the given signature ids,
        /// to the AutoApprovedSignature method of the service that matches the request type. That
        /// service is resolved from the branch scope.
        /// </summary>
        private void AutoApprovalSig(List<Models.Workflow.NotificationRequestDto> requestSigLst, IServiceScope scope)
        {
            // Current local time; this one timestamp, its HH:mm:ss text and its Hijri conversion
            // are stored on the single signature object passed for every id in the batch.
            var CurrentDateSa = TimeZoneInfo.ConvertTime(DateTime.UtcNow, TimeZoneInfo.Local);
            var approvalSig = new Models.Workflow.General.RequestSignature();
            approvalSig.SignatureDate = CurrentDateSa;
            approvalSig.SignatureTime = CurrentDateSa.ToString("HH:mm:ss");
            approvalSig.SignatureDateHijri = BLL.Workflow.Helper.DateUtilities.ConvertDateToHijri(CurrentDateSa);

            // Approved is stored as a byte taken from enumTrueFalse.True, and the comment text
            // comes from the WorkflowCommonRes resource.
            approvalSig.Approved = (byte)enumTrueFalse.True;
            approvalSig.SignatureComment = WorkflowCommonRes.MsgAutoApprovedBySystem;

            // The first entry's type chooses the service for the whole batch; AutoApprove builds
            // each list for a single setup's request type.
            var currentRequestTypeId = requestSigLst[0].RequestTypeId;
            var requestSigIds = requestSigLst.Select(x => x.SignatureId).ToList();

            // Each known request type resolves its own signature service, sets SendMailData, then
            // calls AutoApprovedSignature with the ids and the shared signature; a new type needs
            // a case following the same sequence.
            switch (currentRequestTypeId)
            {
                case (int)Models.Workflow.Resource.CoreEnums.WorkflowRequests.CombinedVacationRequest:
                    var combinedVacationService = scope.ServiceProvider.GetRequiredService<BLL.Workflow._IAppServices.AttendanceRequests.ICombinedVacationsRequestSignatureAppService>();
                    combinedVacationService.SendMailData = HeaderData.SendMailData(true);
                    combinedVacationService.AutoApprovedSignature(requestSigIds, approvalSig);
                    break;
                case (int)Models.Workflow.Resource.CoreEnums.WorkflowRequests.Permission:
                    var permissionService = scope.ServiceProvider.GetRequiredService<BLL.Workflow._IAppServices.AttendanceRequests.IPermissionRequestSignaturesAppService>();
                    permissionService.SendMailData = HeaderData.SendMailData(true);
                    permissionService.AutoApprovedSignature(requestSigIds, approvalSig);
                    break;
                case (int)Models.Workflow.Resource.CoreEnums.WorkflowRequests.Overtime:
                    var overTimeService = scope.ServiceProvider.GetRequiredService<BLL.Workflow._IAppServices.AdministrativeRequests.IOverTimeRequestSignaturesAppService>();
                    overTimeService.SendMailData = HeaderData.SendMailData(true);
                    overTimeService.AutoApprovedSignature(requestSigIds, approvalSig);
                    break;
                case (int)Models.Workflow.Resource.CoreEnums.WorkflowRequests.MissingFingerPrint:
                    var fingerPrintService = scope.ServiceProvider.GetRequiredService<BLL.Workflow._IAppServices.AttendanceRequests.IFingerPrintRequestSignaturesAppService>();
                    fingerPrintService.SendMailData = HeaderData.SendMailData(true);
                    fingerPrintService.AutoApprovedSignature(requestSigIds, approvalSig);
                    break;
                case (int)Models.Workflow.Resource.CoreEnums.WorkflowRequests.CasualTrip:
                    var casualService = scope.ServiceProvider.GetRequiredService<BLL.Workflow._IAppServices.RecruitRequests.ICasualRequestSignatureAppService>();
                    casualService.SendMailData = HeaderData.SendMailData(true);
                    casualService.AutoApprovedSignature(requestSigIds, approvalSig);
                    break;
                case (int)Models.Workflow.Resource.CoreEnums.WorkflowRequests.Loans:
                    var loanService = scope.ServiceProvider.GetRequiredService<BLL.Workflow._IAppServices.FinancialRequests.ILoanRequestSignaturesAppService>();
                    loanService.SendMailData = HeaderData.SendMailData(true);
                    loanService.AutoApprovedSignature(requestSigIds, approvalSig);
                    break;
                case (int)Models.Workflow.Resource.CoreEnums.WorkflowRequests.NewEmployee:
                    var newHireService = scope.ServiceProvider.GetRequiredService<BLL.Workflow._IAppServices.RecruitRequests.INewHireRequestSignatureAppService>();
                    newHireService.SendMailData = HeaderData.SendMailData(true);
                    newHireService.AutoApprovedSignature(requestSigIds, approvalSig);
                    break;
                case (int)Models.Workflow.Resource.CoreEnums.WorkflowRequests.Promotion:
                    var promotionService = scope.ServiceProvider.GetRequiredService<BLL.Workflow._IAppServices.FinancialRequests.IPromotionRequestSignaturAppService>();
                    promotionService.SendMailData = HeaderData.SendMailData(true);
                    promotionService.AutoApprovedSignature(requestSigIds, approvalSig);
                    break;
                case (int)Models.Workflow.Resource.CoreEnums.WorkflowRequests.PenaltyRequest:
                    var penaltyService = scope.ServiceProvider.GetRequiredService<BLL.Workflow._IAppServices.AdministrativeRequests.IPenaltyRequestSignaturesAppService>();
                    penaltyService.SendMailData = HeaderData.SendMailData(true);
                    penaltyService.AutoApprovedSignature(requestSigIds, approvalSig);
                    break;
                case (int)Models.Workflow.Resource.CoreEnums.WorkflowRequests.CompansationForWork:
                    var compensationService = scope.ServiceProvider.GetRequiredService<BLL.Workflow._IAppServices.AttendanceRequests.ICompensationDayOfRequestSignatureAppService>();
                    compensationService.SendMailData = HeaderData.SendMailData(true);
                    compensationService.AutoApprovedSignature(requestSigIds, approvalSig);
                    break;
                case (int)Models.Workflow.Resource.CoreEnums.WorkflowRequests.CandidateRequest:
                    var newEmployeesService = scope.ServiceProvider.GetRequiredService<BLL.Workflow._IAppServices.RecruitRequests.INewEmployeesRequestSignatureService>();
                    newEmployeesService.SendMailData = HeaderData.SendMailData(true);
                    newEmployeesService.AutoApprovedSignature(requestSigIds, approvalSig);
                    break;
                case (int)Models.Workflow.Resource.CoreEnums.WorkflowRequests.ChangeDayOff:
                    var changeDayOffService = scope.ServiceProvider.GetRequiredService<BLL.Workflow._IAppServices.AttendanceRrequests.IChangeDayOffRequestSignatureAppService>();
                    changeDayOffService.SendMailData = HeaderData.SendMailData(true);
                    changeDayOffService.AutoApprovedSignature(requestSigIds, approvalSig);
                    break;
                case (int)Models.Workflow.Resource.CoreEnums.WorkflowRequests.Resignation:
                    var resignationService = scope.ServiceProvider.GetRequiredService<BLL.Workflow._IAppServices.AdministrativeRequests.IResignationRequestSignaturesAppService>();
                    resignationService.SendMailData = HeaderData.SendMailData(true);
                    resignationService.AutoApprovedSignature(requestSigIds, approvalSig);
                    break;
                case (int)Models.Workflow.Resource.CoreEnums.WorkflowRequests.DisclaimerOfSalary:
                    var disclaimerService = scope.ServiceProvider.GetRequiredService<BLL.Workflow._IAppServices.AdministrativeRequests.IDisclaimerSignaturesAppService>();
                    disclaimerService.SendMailData = HeaderData.SendMailData(true);
                    disclaimerService.AutoApprovedSignature(requestSigIds, approvalSig);
                    break;
                case (int)Models.Workflow.Resource.CoreEnums.WorkflowRequests.AirTicket:
                    var airTicketService = scope.ServiceProvider.GetRequiredService<BLL.Workflow._IAppServices.AdministrativeRequests.IAirTicketRequestSignaturesAppService>();
                    airTicketService.SendMailData = HeaderData.SendMailData(true);
                    airTicketService.AutoApprovedSignature(requestSigIds, approvalSig);
                    break;
                // Types without a dedicated case go to the master signature service, whose
                // AutoApprovedSignature also receives the request type id.
                default:
                    var masterAppService = scope.ServiceProvider.GetRequiredService<BLL.Workflow._IAppServices.IMasterRequestsSignatureAppService>();
                    masterAppService.SendMailData = HeaderData.SendMailData(true);
                    masterAppService.AutoApprovedSignature(requestSigIds, currentRequestTypeId, approvalSig);
                    break;
            }
        }

    }
}
