/*
 * Runs app services that open their own SQL connections inside the program's container, against
 * the branch database files. Connect sends one request with tenant headers so the program's static
 * connection settings point at a branch. OnBranch then opens a scope and fills its TenantContext
 * to match, so Connect must come first, before any service is resolved. Tests that move to branch
 * 2 or to an unknown database call Connect(1) at the end, because later tests in the shared
 * collection expect branch 1. Count reads a database file directly to see what background threads
 * have written.
 */
using BLL.Workflow._IAppServices;
using BLL.Workflow._IAppServices.AttendanceRequests;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.DependencyInjection;
using Models.Workflow.General;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace Workflow.Tests
{
    /// <summary>
    /// The SQL paths that open their own connections, with T-SQL forms and tables the EF model
    /// lacks, run on the SQLite stand-in.
    /// </summary>
    [Collection("api")]
    public class StandInTests
    {
        private readonly WorkflowApiFactory _factory;

        public StandInTests(WorkflowApiFactory factory)
        {
            _factory = factory;
        }

        /// <summary>
        /// The program's connections are static: a request with the branch's tenant headers sets
        /// them to the branch (the tests after work on branch 1).
        /// </summary>
        private Task Connect(int branchId)
        {
            // Only the tenant headers matter here; the answer from /api/UserType is not checked.
            return _factory.CreateTenantClient(dbName: "Workflow_Branch" + branchId, branchId: branchId).GetAsync("/api/UserType");
        }

        /// <summary>
        /// A scope of the program's container on the branch.
        /// </summary>
        private async Task<IServiceScope> OnBranch(int branchId)
        {
            await Connect(branchId);
            var scope = _factory.Services.CreateScope();
            var tenant = scope.ServiceProvider.GetRequiredService<TenantContext>();
            (tenant.DbServer, tenant.DbName, tenant.BranchId) = ("127.0.0.1", "Workflow_Branch" + branchId, branchId);
            return scope;
        }

        [Fact]
        public async Task FingerprintAndAttendanceReadsFindTheirRowsByDate()
        {
            // Reading Services starts the program, which creates the branch databases before the
            // seed runs.
            _ = _factory.Services;
            _factory.ExecuteOnBranch(@"
                INSERT OR IGNORE INTO EmployeesExtend (EmployeeCode) VALUES (8001);
                INSERT OR IGNORE INTO Employees (EmployeeCode, Name, Arabic_Name, PositionCode, Active, IsActive) VALUES (8001, 'Employee 8001', 'موظف 8001', '8001', 1, 1);
                INSERT OR IGNORE INTO FingerArea (FingerAreaCode, Name, Arabic_Name, IsActive, SerialNo) VALUES (8001, 'Site 8001', 'موقع 8001', 1, 8001);
                INSERT OR IGNORE INTO FingerAreaCheckPointLogs (FingerAreaCheckPointLogCode, EmployeeCode, FingerAreaCode, CheckDateTime) VALUES
                    (8001, 8001, 8001, '2031-06-01 23:30:00'), (8002, 8001, 8001, '2031-06-03 08:00:00');
                INSERT OR IGNORE INTO FingerAreaLogs (FingerAreaLogId, LoginId) VALUES (8001, 8001), (8002, 8002);
                INSERT OR IGNORE INTO FingerAreaLogTasks (FingerAreaLogId, PositionTasksCode) VALUES (8001, 8005);
                INSERT OR IGNORE INTO TimeCheckInOutPure (SerialAuto, EmployeeCode, CheckTime, CheckType) VALUES
                    (8001, 8001, '2031-06-01 23:30:00', 'I'), (8002, 8001, '2031-06-02 07:00:00', 'O'), (8003, 8001, '2031-06-03 08:00:00', 'I');");
            // The window runs from midday of the first seeded day to the start of the next day.
            // Check-point 8001 at 23:30 falls inside it, and 8002, two days later, does not. The
            // attendance read still returns 8002 at 07:00 the next morning, so it takes in the
            // whole end day.
            DateTime from = new DateTime(2031, 6, 1, 12, 0, 0), to = new DateTime(2031, 6, 2);

            using var scope = await OnBranch(1);
            var fingerprints = scope.ServiceProvider.GetRequiredService<IFingerprintsOutsideProjectAppService>();
            // GetById includes the log's tasks: log 8001 has a single task, with position task
            // 8005.
            Assert.Equal(8005, fingerprints.GetById(8001).FingerAreaLogTasks.Single().PositionTasksCode);
            // The three nulls leave the optional filters unset. Single fails if the window also
            // lets in the later check-point.
            var outside = fingerprints.GetEmployeeFingerprintsOutsideProject(8001, from, to, null, null, null).Single();
            Assert.Equal((8001, "Site 8001", "Employee 8001"), (outside.FingerAreaCheckPointLogCode, outside.FingerAreaName, outside.EmployeeNameEn));

            var attendance = scope.ServiceProvider.GetRequiredService<IChangeInOutAttendanceAppService>();
            // Serials 8001 and 8002 come back in order; 8003, on the third day, is outside the
            // window.
            Assert.Equal(new[] { 8001, 8002 }, attendance.GetTimeCheckInOutPureData(1, 8001, null, from, to).Select(t => t.SerialAuto));
        }

        [Fact]
        public async Task ApprovalIsCopiedToThePayrollDatabaseAndItsMailLogged()
        {
            // Uses branch 2 so the payroll copy and the mail log are checked apart from branch 1's
            // rows. The context and ExecuteOnBranch both name Workflow_Branch2.
            using (var db = _factory.BranchContext("Workflow_Branch2"))
            {
                // INSERT OR REPLACE sets ReadTimeAttandancePayRoll to true whatever an earlier run
                // left; the test expects this setting to lead to the copy into Payroll_Branch2.
                _factory.ExecuteOnBranch("INSERT OR IGNORE INTO WF_RequestStatus (RequestStatusId, RequestStatusNameEn) VALUES (0, 'Pending'), (1, 'Approved'), (2, 'Refused');" +
                    "INSERT OR REPLACE INTO ConfigParameter (ConfigKey, ConfigValue, ConfigCategoryCode, OrderNo) VALUES ('ReadTimeAttandancePayRoll', 'true', 1, 1);", "Workflow_Branch2");
                db.Add(new EmployeesExtend { EmployeeCode = 8011 });
                db.Add(new Employee { EmployeeCode = 8011, Name = "Employee 8011", EMail = "employee8011@example.com", IsActive = true });
                db.Add(new SecurityUser { SecurityUserCode = 8011, EmployeeCode = 8011, UserName = "employee8011", IsActive = true, RecieveEmailNotifications = true });
                // The type's mail settings point at the factory's sink, and both notification
                // flags are on.
                db.Add(new WfRequestType { RequestTypeId = 8011, RequestTypeName = "نوع 8011", RequestTypeNameEn = "Type 8011", SenderHostName = "127.0.0.1", SenderFrom = "workflow@example.com", SenderPort = _factory.Sink.Port, SendEmailNotification = true, SendNotifToEmployee = true });
                db.Add(new WfTrack { TrackId = 8011, TrackName = "مسار 8011", TrackNameEn = "Track 8011", RequestTypeId = 8011 });
                // The employee is mailed the approval (template type 2).
                db.Add(new WfEmailTemplate { EmailTemplateCode = 8011, EmailTemplateTypeCode = 2, RequestTypeCode = 8011, Subject = "Approved", Body = "Request @Model.RequestCode approved" });
                db.Add(new WfMasterRequest { MasterRequestCode = 8011, RequestTypeCode = 8011, TrackCode = 8011, EmployeeCode = 8011, CreatedBy = 8011, CreationDate = DateTime.Now });
                // A single unsigned signature at step 1 for user 8011; this is the signature
                // AutoApprovedSignature approves.
                db.Add(new WfMasterRequestsSignature { MasterRequestSignatureCode = 8011, MasterRequestCode = 8011, UserCode = 8011, StepNumber = 1 });
                db.SaveChanges();
            }

            using (var scope = await OnBranch(2))
            {
                var signatures = scope.ServiceProvider.GetRequiredService<IMasterRequestsSignatureAppService>();
                // The mail flag is set on the service itself, because this call comes from a scope
                // rather than from an HTTP request with headers.
                signatures.SendMailData = DAL.Workflow.HeaderData.SendMailData(true);
                // Approves request 8011 as user 8011, with Approved 1 and the current time.
                await signatures.AutoApprovedSignature(new List<long> { 8011 }, 8011, new RequestSignature { SignatureDate = DateTime.Now, Approved = 1 });
            }

            // The copy to the payroll database and the mail run on background threads.
            long copied = 0, mailed = 0;
            // Polls every 100 ms for up to about ten seconds. The loop stops when the two counts
            // add up to 2, which here means each reached 1.
            for (var waited = 0; waited < 100 && copied + mailed < 2; waited++)
            {
                await Task.Delay(100);
                copied = Count("Payroll_Branch2", "SELECT COUNT(1) FROM WF_MasterRequests WHERE MasterRequestCode = 8011 AND DepartmentApproval = 1");
                mailed = Count("Workflow_Branch2", "SELECT COUNT(1) FROM EmailNotificationLog WHERE TransactionCode = 8011 AND ToUsers = 'employee8011@example.com' AND Status = 1");
            }
            Assert.Equal((1, 1), (copied, mailed));
            // No SyncLogException row for request 8011 shows that the copy logged no failure.
            Assert.Equal(0, Count("Workflow_Branch2", "SELECT COUNT(1) FROM SyncLogException WHERE RequestCode = 8011"));
            // Points the program back at branch 1 for the tests that follow.
            await Connect(1);
        }

        [Fact]
        public async Task AWrongDatabaseNameIsRefusedAndNoFileAppears()
        {
            var answer = await _factory.CreateTenantClient(dbName: "Workflow_Nope").GetAsync("/api/UserType");
            // The answer carries the resource key, and no SQLite file with the wrong name is
            // created in the data folder.
            Assert.Contains("MsgInvalidConnectionString", await answer.Content.ReadAsStringAsync());
            Assert.False(File.Exists(Path.Combine(_factory.DataPath, "Workflow_Nope.db")));
            await Connect(1);
        }

        /// <summary>
        /// Opens the named .db file in the data folder and returns the result of a COUNT query.
        /// SQLite returns integers as long, hence the cast.
        /// </summary>
        private long Count(string dbName, string sql)
        {
            using var connection = new SqliteConnection($"Data Source={Path.Combine(_factory.DataPath, dbName + ".db")}");
            connection.Open();
            using var command = connection.CreateCommand();
            command.CommandText = sql;
            return (long)command.ExecuteScalar();
        }
    }
}
