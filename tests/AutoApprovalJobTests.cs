using API.Workflow;
using DAL.Workflow.Entities;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Quartz;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace Workflow.Tests
{
    [Collection("api")]
    public class AutoApprovalJobTests
    {
        private readonly WorkflowApiFactory _factory;

        public AutoApprovalJobTests(WorkflowApiFactory factory)
        {
            _factory = factory;
        }

        [Fact]
        public async Task ScheduledRunApprovesOverdueSignaturesAndMailsTheReminders()
        {
            using (var db = _factory.BranchContext())
            {
                _factory.ExecuteOnBranch("INSERT OR IGNORE INTO WF_RequestStatus (RequestStatusId, RequestStatusNameEn) VALUES (0, 'Pending'), (1, 'Approved'), (2, 'Refused');" +
                    "INSERT OR REPLACE INTO ConfigParameter (ConfigKey, ConfigValue, ConfigCategoryCode, OrderNo) VALUES ('MailHost', '127.0.0.1', 3, 1), " +
                    $"('MailPort', '{_factory.Sink.Port}', 3, 2), ('MailUserName', 'workflow@example.com', 3, 3), ('MailPassword', '', 3, 4), ('MailSenderName', 'Workflow', 3, 5);");
                db.Add(new EmployeesExtend { EmployeeCode = 4001 });
                db.Add(new Employee { EmployeeCode = 4001, Name = "Approver 4001", EMail = "approver4001@example.com", IsActive = true });
                db.Add(new SecurityUser { SecurityUserCode = 4001, EmployeeCode = 4001, UserName = "approver4001", IsActive = true });
                // Request type 4001 is auto-approved after one day; 4002 gets the reminders (every hour of the day).
                foreach (var (id, auto) in new[] { (4001, true), (4002, false) })
                {
                    db.Add(new WfRequestType { RequestTypeId = id, RequestTypeName = "نوع " + id, RequestTypeNameEn = "Type " + id });
                    db.Add(new WfTrack { TrackId = id, TrackName = "مسار " + id, TrackNameEn = "Track " + id, RequestTypeId = id });
                    db.Add(new WFSendEmailSetup { SendEmailSetupCode = id, RequestTypeId = id, AutoApprovalRequest = auto, AutoApprovalDaysCount = 1,
                        FLevelFromHourCount = 24, FLevelToHourCount = 48, FLevelHoursRepeatReminder = string.Join(",", Enumerable.Range(0, 24)),
                        ToUpLevelUserAfterHourCount = 24, ToUpLevelUserTypeCode = DAL.Workflow.UserType.Employee });
                    // Last action 30 hours ago: overdue for the auto-approval, inside both reminder windows.
                    db.Add(new WfMasterRequest { MasterRequestCode = id, RequestTypeCode = id, TrackCode = id, EmployeeCode = 4001, CreatedBy = 4001, CreationDate = DateTime.Now.AddHours(-30) });
                    db.Add(new WfMasterRequestsSignature { MasterRequestSignatureCode = id, MasterRequestCode = id, UserCode = 4001, StepNumber = 1 });
                }
                db.Add(new WfEmailTemplate { EmailTemplateCode = 4050, EmailTemplateTypeCode = 50, Subject = "Reminder", Body = "First level: @Model.PendingCount x @Model.RequestName" });
                db.Add(new WfEmailTemplate { EmailTemplateCode = 4051, EmailTemplateTypeCode = 51, Subject = "Reminder", Body = "Up level: @Model.PendingCount x @Model.RequestName on @Model.PendingOnEmployee" });
                db.SaveChanges();
            }

            var quartz = _factory.Services.GetServices<IHostedService>().OfType<QuartzHostedService>().Single();
            await quartz.Scheduler.TriggerJob(new JobKey("AutoApprovalRequest"));

            string[] mails = Array.Empty<string>();
            byte approved = 0;
            for (var waited = 0; waited < 60 && (approved == 0 || mails.Length < 2); waited++)
            {
                await Task.Delay(1000);
                using (var db = _factory.BranchContext())
                    approved = db.Set<WfMasterRequestsSignature>().Single(s => s.MasterRequestSignatureCode == 4001).Approved;
                mails = Directory.GetFiles(_factory.Sink.Folder).Select(File.ReadAllText).Where(m => m.Contains("Type 4002")).ToArray();
            }

            Assert.Equal(1, approved);
            Assert.Contains(mails, m => m.Contains("First level: 1 x Type 4002") && m.Contains("approver4001@example.com"));
            Assert.Contains(mails, m => m.Contains("Up level: 1 x Type 4002 on Approver 4001"));
            using (var db = _factory.BranchContext())
                Assert.Equal(0, db.Set<WfMasterRequestsSignature>().Single(s => s.MasterRequestSignatureCode == 4002).Approved);
        }
    }
}
