/*
 * Starts a separate host over the shared factory, with ConnectionData:SyncHRApproval set to true
 * and a startup filter that makes every request look local. It seeds a permission request that
 * both the department and HR approved, and points request type 2's mail sender at the SMTP sink.
 * The test confirms the Hangfire dashboard lists the recurring job, triggers it by its id, and
 * polls for up to a minute for the request's HREmailIsSent flag and a mail to the employee.
 * Finally it checks the rendered template text.
 */
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AttendanceRequests;
using DAL.Workflow.Entities.BasicData;
using Hangfire;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Xunit;

namespace Workflow.Tests
{
    [Collection("api")]
    public class HangfireTests
    {
        private readonly WorkflowApiFactory _factory;

        public HangfireTests(WorkflowApiFactory factory)
        {
            _factory = factory;
        }

        /// <summary>
        /// The dashboard admits local requests only; the test server's requests have no address.
        /// </summary>
        private class LoopbackFilter : IStartupFilter
        {
            /// <summary>
            /// The address is set in the first middleware, so everything added after it by
            /// next(app), the dashboard included, sees a loopback caller.
            /// </summary>
            public Action<IApplicationBuilder> Configure(Action<IApplicationBuilder> next) => app =>
            {
                app.Use((context, nextMiddleware) => { context.Connection.RemoteIpAddress = IPAddress.Loopback; return nextMiddleware(); });
                next(app);
            };
        }

        [Fact]
        public async Task RecurringJobMailsTheEmployeesOfHrDecidedPermissionRequests()
        {
            // WithWebHostBuilder starts its own host on top of the factory's settings, so it uses
            // the same data folder that _factory.BranchContext opens. The SyncHRApproval flag and
            // the filter apply to this host only, which is disposed at the end of the test.
            using var host = _factory.WithWebHostBuilder(b => b
                .ConfigureAppConfiguration((context, configuration) => configuration.AddInMemoryCollection(new Dictionary<string, string> { ["ConnectionData:SyncHRApproval"] = "true" }))
                .ConfigureServices(s => s.AddTransient<IStartupFilter, LoopbackFilter>()));
            var client = host.CreateClient();
            using (var db = _factory.BranchContext())
            {
                _factory.ExecuteOnBranch("INSERT OR IGNORE INTO WF_RequestStatus (RequestStatusId, RequestStatusNameEn) VALUES (0, 'Pending'), (1, 'Approved'), (2, 'Refused');");
                // The job mails with the sender of the permission request type (2).
                var sender = db.WfRequestTypes.Find(2) ?? db.Add(new WfRequestType { RequestTypeId = 2, RequestTypeNameEn = "Permission" }).Entity;
                (sender.SenderHostName, sender.SenderFrom, sender.SenderPort) = ("127.0.0.1", "workflow@example.com", _factory.Sink.Port);
                db.Add(new EmployeesExtend { EmployeeCode = 6001 });
                db.Add(new Employee { EmployeeCode = 6001, Name = "Employee 6001", EMail = "employee6001@example.com", IsActive = true });
                db.Add(new SecurityUser { SecurityUserCode = 6001, EmployeeCode = 6001, UserName = "employee6001", IsActive = true });
                db.Add(new TimePermissionsType { TimePermissionCode = 6001, Name = "Early leave 6001", Arabic_Name = "انصراف مبكر" });
                db.Add(new WfTrack { TrackId = 6001, TrackName = "مسار 6001", TrackNameEn = "Track 6001", RequestTypeId = 2 });
                // Template type 22 with MainType 0 is rendered with the permission type's Name and
                // the employee's Name. With these seeds it becomes "HR approved Early leave 6001
                // of Employee 6001".
                db.Add(new WfEmailTemplate { EmailTemplateCode = 6022, EmailTemplateTypeCode = 22, MainType = 0, Subject = "HR approved", Body = "HR approved @Model.PermissionTypeName of @Model.EmployeeName" });
                // DepartmentApproval and HRApproval are both 1 and the only signature is approved.
                // HREmailIsSent keeps its default until the job sets it.
                db.Add(new PermissionRequest { PermissionRequestId = 6001, EmployeeId = 6001, TimePermissionCode = 6001, TrackCode = 6001, PermissionsDate = DateTime.Today,
                    DepartmentApproval = 1, HRApproval = 1, AddBy = 6001, AddDate = DateTime.Today,
                    PermissionRequestSignatures = { new PermissionRequestSignature { PermissionRequestSignatureId = 6001, UserId = 6001, StepNumber = 1, Approved = 1 } } });
                db.SaveChanges();
            }

            // Reading the dashboard's recurring page shows the job is registered under this id
            // before it is triggered. This request succeeds only because LoopbackFilter makes it
            // look local.
            Assert.Contains("SendEmailToEmployeeAfterHrApproved", await client.GetStringAsync("/hangfire/recurring"));
            // Trigger enqueues a run for Hangfire's workers instead of running it here, hence the
            // polling loop.
            host.Services.GetRequiredService<IRecurringJobManager>().Trigger("SendEmailToEmployeeAfterHrApproved");

            var sent = false;
            string[] mails = Array.Empty<string>();
            // The loop ends once the flag is set and at least one mail to employee6001 exists, or
            // after 60 one-second waits.
            for (var waited = 0; waited < 60 && !(sent && mails.Any()); waited++)
            {
                await Task.Delay(1000);
                using (var db = _factory.BranchContext())
                    sent = db.Set<PermissionRequest>().Single(p => p.PermissionRequestId == 6001).HREmailIsSent;
                mails = Directory.GetFiles(_factory.Sink.Folder).Select(File.ReadAllText).Where(m => m.Contains("employee6001@example.com")).ToArray();
            }

            Assert.True(sent);
            Assert.Contains(mails, m => m.Contains("HR approved Early leave 6001 of Employee 6001"));
        }
    }
}
