/*
 * Seeds branch 1 with mail settings that point at the SMTP sink, a section of approvers, three
 * workflow request types with a signature each and two permission requests. It then fires the
 * Quartz job keyed "AutoApprovalRequest" and polls the database and the sink's folder until the
 * expected results appear or a minute passes. The test checks which signatures get approved, and
 * who receives the type 4002 reminder mails and in which headers. It then switches the permission
 * setup from auto-approval to reminders, fires the job again and expects a reminder for the signer
 * who is next.
 */
using API.Workflow;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AttendanceRequests;
using DAL.Workflow.Entities.BasicData;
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
    /// <summary>
    /// The "api" collection shares one WorkflowApiFactory, so this test runs one after the other
    /// with the rest and works on the same branch databases and mail folder they use.
    /// </summary>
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
                // INSERT OR IGNORE keeps the status rows if an earlier test already added them.
                // INSERT OR REPLACE rewrites the mail settings every run, so the program mails to
                // this factory's sink port.
                _factory.ExecuteOnBranch("INSERT OR IGNORE INTO WF_RequestStatus (RequestStatusId, RequestStatusNameEn) VALUES (0, 'Pending'), (1, 'Approved'), (2, 'Refused');" +
                    "INSERT OR REPLACE INTO ConfigParameter (ConfigKey, ConfigValue, ConfigCategoryCode, OrderNo) VALUES ('MailHost', '127.0.0.1', 3, 1), " +
                    $"('MailPort', '{_factory.Sink.Port}', 3, 2), ('MailUserName', 'workflow@example.com', 3, 3), ('MailPassword', '', 3, 4), ('MailSenderName', 'Workflow', 3, 5);");
                // 4001 signs; in its section 4003 is the manager (type 2) and 4004 of type 3.
                db.Add(new Section { SectionCode = "S4001", Name = "Section 4001" });
                foreach (var (user, type) in new[] { (4001, 1), (4003, 2), (4004, 3), (7001, 1), (7002, 1) })
                {
                    db.Add(new EmployeesExtend { EmployeeCode = user });
                    db.Add(new Employee { EmployeeCode = user, Name = "Approver " + user, EMail = $"approver{user}@example.com", IsActive = true, SectionCode = "S4001" });
                    db.Add(new SecurityUser { SecurityUserCode = user, EmployeeCode = user, UserName = "approver" + user, IsActive = true, UserTypeCode = type, SectionCode = "S4001" });
                }
                // Request type 4001 is auto-approved after one day; 4002 and 4003 get the reminders (every hour of the day),
                // the first level with the manager (type 2) in CC and type 3 in BCC, up-level to the manager with type 3 in CC,
                // and to type 4, which nobody in the section has.
                foreach (var (id, auto, upType) in new[] { (4001, true, 2), (4002, false, 2), (4003, false, 4) })
                {
                    db.Add(new WfRequestType { RequestTypeId = id, RequestTypeName = "نوع " + id, RequestTypeNameEn = "Type " + id });
                    db.Add(new WfTrack { TrackId = id, TrackName = "مسار " + id, TrackNameEn = "Track " + id, RequestTypeId = id });
                    // Worked numbers for a request created 30 hours ago: 30 lies in the
                    // first-level window (at least 24 and under 48), it is past the 24-hour
                    // up-level mark, and it is more than the 1-day auto-approval count. Every
                    // setup therefore has its case due when the job runs.
                    db.Add(new WFSendEmailSetup { SendEmailSetupCode = id, RequestTypeId = id, AutoApprovalRequest = auto, AutoApprovalDaysCount = 1,
                        FLevelFromHourCount = 24, FLevelToHourCount = 48, FLevelHoursRepeatReminder = string.Join(",", Enumerable.Range(0, 24)),
                        FLevelCC = "2", FLevelBcc = "3", ToUpLevelUserAfterHourCount = 24, ToUpLevelUserTypeCode = upType, UpLevelCC = "3" });
                    // Last action 30 hours ago: overdue for the auto-approval, inside both reminder windows.
                    db.Add(new WfMasterRequest { MasterRequestCode = id, RequestTypeCode = id, TrackCode = id, EmployeeCode = 4001, CreatedBy = 4001, CreationDate = DateTime.Now.AddHours(-30) });
                    // Each master request has one pending signature, by 4001 at step 1. Its code
                    // equals the request type, so the checks find the signatures by 4001, 4002 and
                    // 4003.
                    db.Add(new WfMasterRequestsSignature { MasterRequestSignatureCode = id, MasterRequestCode = id, UserCode = 4001, StepNumber = 1 });
                }
                // A setup switched to auto-approval with no day count is left out; the other setups still run.
                db.Add(new WFSendEmailSetup { SendEmailSetupCode = 4005, RequestTypeId = 4001, AutoApprovalRequest = true });
                // Permission requests (type 2) sign in their own table, auto-approved after two days:
                // 7001 waits for five days on its first signer (7002 signs next), 7002 for one day.
                if (db.WfRequestTypes.Find(2) == null)
                    db.Add(new WfRequestType { RequestTypeId = 2, RequestTypeNameEn = "Permission" });
                // The permission type and track 7001 tie both permission requests to request type
                // 2, whose setup follows.
                db.Add(new TimePermissionsType { TimePermissionCode = 7001, Name = "Early leave 7001", Arabic_Name = "انصراف مبكر" });
                db.Add(new WfTrack { TrackId = 7001, TrackName = "مسار 7001", TrackNameEn = "Track 7001", RequestTypeId = 2 });
                // With FLevelFromHourCount 0 the first-level window opens at once. With
                // ToUpLevelUserAfterHourCount 1000 the up-level step stays out of reach for
                // requests one or five days old.
                db.Add(new WFSendEmailSetup { SendEmailSetupCode = 7001, RequestTypeId = 2, AutoApprovalRequest = true, AutoApprovalDaysCount = 2, FLevelFromHourCount = 0,
                    FLevelToHourCount = 48, FLevelHoursRepeatReminder = string.Join(",", Enumerable.Range(0, 24)), ToUpLevelUserAfterHourCount = 1000 });
                // The first signature takes the request's id and the second takes id + 10 (7011,
                // 7012), starting with Turn 2. The test later expects Turn 0 on 7011.
                foreach (var (id, days) in new[] { (7001, 5), (7002, 1) })
                    db.Add(new PermissionRequest { PermissionRequestId = id, EmployeeId = 7001, TimePermissionCode = 7001, TrackCode = 7001, PermissionsDate = DateTime.Today,
                        AddBy = 7001, AddDate = DateTime.Now.AddDays(-days), PermissionRequestSignatures = { new PermissionRequestSignature { PermissionRequestSignatureId = id, UserId = 7001, StepNumber = 1 },
                            new PermissionRequestSignature { PermissionRequestSignatureId = id + 10, UserId = 7002, StepNumber = 2, Turn = 2 } } });
                // Template type 50 renders the first-level body; the assertion expects it as
                // "First level: 1 x Type 4002".
                db.Add(new WfEmailTemplate { EmailTemplateCode = 4050, EmailTemplateTypeCode = 50, Subject = "Reminder", Body = "First level: @Model.PendingCount x @Model.RequestName" });
                // Template type 51 adds the name of the employee the request waits on, which the
                // test expects to be "Approver 4001".
                db.Add(new WfEmailTemplate { EmailTemplateCode = 4051, EmailTemplateTypeCode = 51, Subject = "Reminder", Body = "Up level: @Model.PendingCount x @Model.RequestName on @Model.PendingOnEmployee" });
                db.SaveChanges();
            }

            // The scheduler is taken from the hosted service the program registered. Single fails
            // unless exactly one QuartzHostedService is found.
            var quartz = _factory.Services.GetServices<IHostedService>().OfType<QuartzHostedService>().Single();
            // Triggering runs the job now instead of on its schedule. The run is asynchronous, so
            // results are polled below.
            await quartz.Scheduler.TriggerJob(new JobKey("AutoApprovalRequest"));

            string[] mails = Array.Empty<string>();
            byte approved = 0, permissionApproved = 0;
            // The loop stops once both signatures are approved, at least two type 4002 mails exist
            // and no job is still running, or after 60 one-second waits. Waiting for running jobs
            // keeps the checks from reading while the job is still sending mail.
            for (var waited = 0; waited < 60 && (approved == 0 || permissionApproved == 0 || mails.Length < 2 || (await quartz.Scheduler.GetCurrentlyExecutingJobs()).Any()); waited++)
            {
                await Task.Delay(1000);
                using (var db = _factory.BranchContext())
                {
                    approved = db.Set<WfMasterRequestsSignature>().Single(s => s.MasterRequestSignatureCode == 4001).Approved;
                    permissionApproved = db.Set<PermissionRequestSignature>().Single(s => s.PermissionRequestSignatureId == 7001).Approved;
                }
                // The folder holds every mail the shared sink received, including mails from other
                // tests. Filtering on "Type 4002" keeps only the mails of this request type.
                mails = Directory.GetFiles(_factory.Sink.Folder).Select(File.ReadAllText).Where(m => m.Contains("Type 4002")).ToArray();
            }

            Assert.Equal(1, approved);
            Assert.Equal(1, permissionApproved);
            var firstLevel = Assert.Single(mails, m => m.Contains("First level: 1 x Type 4002"));
            // The recipients are the signer 4001, then 4004 (type 3, the BCC of the setup), then
            // the manager 4003. The Cc header is checked for 4003 only.
            Assert.Contains("X-Sink-To: <approver4001@example.com>, <approver4004@example.com>, <approver4003@example.com>", firstLevel);
            Assert.Matches("(?m)^Cc: .*approver4003@example.com", firstLevel);
            // The up-level mail goes to the signer's manager, with the type 3 user in CC; type 4 resolves to nobody, so nothing is queued.
            var upLevel = Assert.Single(mails, m => m.Contains("Up level: 1 x Type 4002 on Approver 4001"));
            Assert.Contains("X-Sink-To: <approver4003@example.com>, <approver4004@example.com>", upLevel);
            Assert.Matches("(?m)^Cc: .*approver4004@example.com", upLevel);
            using (var db = _factory.BranchContext())
            {
                // Request type 4002 has AutoApprovalRequest false, so its signature stays pending
                // (0) even after 30 hours.
                Assert.Equal(0, db.Set<WfMasterRequestsSignature>().Single(s => s.MasterRequestSignatureCode == 4002).Approved);
                // Type 4003 escalates to user type 4, which no user in the section has, so no
                // level-2 notification row is expected.
                Assert.DoesNotContain(db.Set<DAL.Workflow.Entities.General.WfEmailNotification>(), n => n.RequestTypeCode == 4003 && n.SendToLevel == 2);
                // The next signer's turn comes on 7001; 7002, not yet overdue, stays pending.
                Assert.Equal(0, db.Set<PermissionRequestSignature>().Single(s => s.PermissionRequestSignatureId == 7011).Turn);
                // 7002 waited only 1 day of the 2, so its first signature stays at 0.
                Assert.Equal(0, db.Set<PermissionRequestSignature>().Single(s => s.PermissionRequestSignatureId == 7002).Approved);
            }

            // With reminders instead of auto-approval, the next signer of 7001 gets one for the permission now due.
            _factory.ExecuteOnBranch("UPDATE WF_SendEmailSetup SET AutoApprovalRequest = 0 WHERE SendEmailSetupCode = 7001");
            // The second run now finds setup 7001 without auto-approval. It is expected to mail
            // approver7002, whose signature on 7001 became due in the first run.
            await quartz.Scheduler.TriggerJob(new JobKey("AutoApprovalRequest"));
            string[] reminders = Array.Empty<string>();
            // This loop waits up to 60 seconds for one matching mail.
            for (var waited = 0; waited < 60 && reminders.Length == 0; waited++)
            {
                await Task.Delay(1000);
                reminders = Directory.GetFiles(_factory.Sink.Folder).Select(File.ReadAllText)
                    .Where(m => m.Contains("approver7002@example.com") && m.Contains("First level: 1 x Permission")).ToArray();
            }
            Assert.NotEmpty(reminders);
        }
    }
}
