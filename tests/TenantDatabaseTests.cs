/*
 * Checks how the program picks and prepares its per-branch SQLite databases. One test starts the
 * program twice over the same data folder, expecting every branch database to have the workflow
 * tables and to keep a row added between the starts. Another seeds each branch with a track
 * notification setting and reads the settings back through clients that send different tenant
 * headers and cultures. The third sends 40 overlapping audited saves split between two branches,
 * then counts the audit rows in each branch's log database.
 */
using DAL.Workflow.Entities;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Data.Sqlite;
using Models.Workflow;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace Workflow.Tests
{
    [Collection("api")]
    public class TenantDatabaseTests
    {
        private readonly WorkflowApiFactory _factory;

        public TenantDatabaseTests(WorkflowApiFactory factory)
        {
            _factory = factory;
        }

        [Fact]
        public void StartupMigrationCreatesEveryBranchDatabaseOnceAndKeepsItsRows()
        {
            // Creating a client starts the program, and its start-up migration creates the branch
            // databases.
            _factory.CreateClient();
            using (var db = _factory.BranchContext("Workflow_Branch2"))
            {
                // This row is added between the two starts; it shows whether the second migration
                // kept the data.
                db.Add(new WfTrack { TrackId = 5100, TrackName = "مسار الفرع الثاني", TrackNameEn = "Second branch track" });
                db.SaveChanges();
            }

            // A second start of the program over the same databases.
            using (var again = _factory.WithWebHostBuilder(b => b.UseEnvironment("Development")))
                again.CreateClient();

            foreach (var branch in new[] { "Workflow_Branch1", "Workflow_Branch2" })
                Assert.Contains("WF_MasterRequests", Tables(branch));
            // The row must still be there, so the second start must not have recreated the branch
            // 2 database.
            using (var db = _factory.BranchContext("Workflow_Branch2"))
                Assert.Equal("Second branch track", db.Set<WfTrack>().Single(t => t.TrackId == 5100).TrackNameEn);
        }

        [Fact]
        public async Task TenantHeadersPickTheBranchDatabaseAndCulturePicksTheNames()
        {
            // Each branch gets a request type, a track and a notification setting keyed by the
            // same number. The user id in a response therefore shows which branch database
            // answered.
            Seed("Workflow_Branch1", userId: 5001, trackName: "المسار أ", trackNameEn: "Track A");
            Seed("Workflow_Branch2", userId: 5002, trackName: "المسار ب", trackNameEn: "Track B");

            // Branch 2's headers with the default culture "en" are expected to return the English
            // track name.
            var branchB = await Settings(_factory.CreateTenantClient(dbName: "Workflow_Branch2", branchId: 2));
            Assert.Contains(branchB, s => (int)s["userId"] == 5002 && (string)s["trackName"] == "Track B");
            Assert.DoesNotContain(branchB, s => (int)s["userId"] == 5001);

            // With the default branch 1 headers and culture "ar", the Arabic track name is
            // expected.
            var branchA = await Settings(_factory.CreateTenantClient(culture: "ar"));
            Assert.Contains(branchA, s => (int)s["userId"] == 5001 && (string)s["trackName"] == "المسار أ");
            Assert.DoesNotContain(branchA, s => (int)s["userId"] == 5002);

            // Without the tenant headers the program works on the client's default branch (1).
            var noHeaders = await Settings(_factory.CreateClient());
            // A client without tenant headers is expected to see branch 1's row and not branch
            // 2's.
            Assert.Contains(noHeaders, s => (int)s["userId"] == 5001);
            Assert.DoesNotContain(noHeaders, s => (int)s["userId"] == 5002);
        }

        [Fact]
        public async Task ConcurrentRequestsOfTwoBranchesEachAuditIntoTheirOwnLog()
        {
            // Each client sends its own branch's database and log headers, turns auditing on, and
            // marks its saves with MenuCode 9301 (branch 1) or 9302 (branch 2).
            var clients = new[] { 1, 2 }.Select(branch =>
            {
                var client = _factory.CreateTenantClient(dbName: "Workflow_Branch" + branch, branchId: branch);
                client.DefaultRequestHeaders.Add("IsAuditingDataEnabled", "true");
                client.DefaultRequestHeaders.Add("MenuCode", (9300 + branch).ToString());
                return client;
            }).ToArray();

            // i % 2 alternates the clients: even i goes to branch 1 and odd i to branch 2, so the
            // 40 saves split 20 and 20 with codes 9401 to 9440. WhenAll runs them together, so the
            // requests overlap.
            var saves = Enumerable.Range(1, 40).Select(i => clients[i % 2].PostAsync("/api/UserType",
                new StringContent(JsonConvert.SerializeObject(new UserTypeDto { UserTypeCode = 9400 + i, Name = "Concurrent " + i, ArabicName = "متزامن" }), Encoding.UTF8, "application/json")));
            Assert.All(await Task.WhenAll(saves), saved => Assert.True(saved.IsSuccessStatusCode));

            foreach (var branch in new[] { 1, 2 })
                Assert.Equal((20L, 0L), ((long)_factory.QueryLog($"SELECT COUNT(*) FROM AuditData WHERE MenuCode = {9300 + branch}", "WorkflowLog_Branch" + branch),
                    (long)_factory.QueryLog($"SELECT COUNT(*) FROM AuditData WHERE MenuCode = {9303 - branch}", "WorkflowLog_Branch" + branch)));
        }

        /// <summary>
        /// Adds the rows through the EF context on the named branch database; the userId also
        /// serves as the request type and track id.
        /// </summary>
        private void Seed(string dbName, int userId, string trackName, string trackNameEn)
        {
            using var db = _factory.BranchContext(dbName);
            db.Add(new WfRequestType { RequestTypeId = userId, RequestTypeName = "نوع " + userId, RequestTypeNameEn = "Type " + userId });
            db.Add(new WfTrack { TrackId = userId, TrackName = trackName, TrackNameEn = trackNameEn, RequestTypeId = userId });
            db.Add(new WfUserTrackNotification { UserId = userId, TrackId = userId, RequestTypeId = userId, RecieveEmailNotifications = true });
            db.SaveChanges();
        }

        /// <summary>
        /// The status check passes the body as its message, so a failing request shows the server's
        /// answer.
        /// </summary>
        private static async Task<JArray> Settings(System.Net.Http.HttpClient client)
        {
            var response = await client.GetAsync("/api/UsersTrackNotification/GetUsersTrackNotification");
            string body = await response.Content.ReadAsStringAsync();
            Assert.True(response.IsSuccessStatusCode, body);
            return JArray.Parse(body);
        }

        /// <summary>
        /// Opens the branch's database file directly from the factory's data folder and lists the
        /// names of its tables.
        /// </summary>
        private string[] Tables(string dbName)
        {
            using var connection = new SqliteConnection($"Data Source={Path.Combine(_factory.DataPath, dbName + ".db")}");
            connection.Open();
            using var command = connection.CreateCommand();
            command.CommandText = "SELECT name FROM sqlite_master WHERE type = 'table'";
            using var reader = command.ExecuteReader();
            var names = new System.Collections.Generic.List<string>();
            while (reader.Read())
                names.Add(reader.GetString(0));
            return names.ToArray();
        }
    }
}
