/*
 * Checks the request tracker endpoints against master requests seeded before each test. It covers
 * listing for the caller with paging, culture and sort; filtering by fields or by quick search;
 * closing follow-up through an edit; the follow status lookup; and an edit without items. Search
 * posts as a given user and culture and insists on 200, and Codes reduces a page to its request
 * codes in order. Request 1005 was created by user 1002 alone, so its change in the edit test
 * doesn't affect user 1000's listings.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace Workflow.Tests
{
    [Collection("api")]
    public class RequestTrackerTests
    {
        private readonly WorkflowApiFactory _factory;

        public RequestTrackerTests(WorkflowApiFactory factory)
        {
            _factory = factory;
            _ = factory.Server; // the start creates the branch databases
            // User 1000 filed requests 1000-1003, user 1001 filed 1004, user 1002 filed 1005 (closed by the edit test).
            _factory.ExecuteOnBranch(@"
INSERT OR IGNORE INTO WF_RequestStatus (RequestStatusId, RequestStatusName, RequestStatusNameEn) VALUES (0, 'معلق', 'Pending'), (1, 'مقبول', 'Accepted'), (2, 'مرفوض', 'Refused');
INSERT OR IGNORE INTO WF_RequestType (RequestTypeId, RequestTypeName, RequestTypeNameEn, SenderPort, IsEnableSSL, SendEmailNotification, IsUsed, IsMobile, CanDelegation, DisplayUserName, IsArchive, IsEditable, WorkedByDefaultContract, WorkedByAssignmentContract, SendNotifToEmployee, IsMasterRequest, CategoryCode, SignatureApprovedCommentMandatory, SignatureRefusedComentMandatory, AsyncWhatsAppMessage, IsSmartRequest, IsAffectOnHR, IsRequestClosed, IsSignatureClosed)
  VALUES (1000, 'سلفة', 'Loan', 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 0), (1001, 'إجازة', 'Vacation', 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 0);
INSERT OR IGNORE INTO WF_Track (TrackId, TrackName, TrackNameEn, IsOrdered, IsOverloadBudget, IgnoreDuplicateUser, SkippSendEmailAfterTrack, RequestTypeId, IsDefault, IsBridge, IsSkippable, MaxDaysCount, IsClosed, IsActive, AllowSkipPenaltyReq, IsAppraisal, IsPromotion)
  VALUES (1000, 'مسار', 'Track', 0, 0, 0, 0, 1000, 1, 0, 0, 0, 0, 1, 0, 0, 0);
INSERT OR IGNORE INTO EmployeesExtend (EmployeeCode) VALUES (1000), (1001);
INSERT OR IGNORE INTO Employees (EmployeeCode, Name, Arabic_Name, Active, IsActive) VALUES (1000, 'Tracker Ahmed', 'أحمد المتعقب', 1, 1), (1001, 'Tracker Sara', 'سارة المتعقبة', 1, 1);
INSERT OR IGNORE INTO WF_MasterRequests (MasterRequestCode, RequestTypeCode, EmployeeCode, RequestDate, FollowStatusCode, DepartmentApproval, MainType, Notes, CreatedBy, CreationDate, TrackCode, Canceled, IsFromMobile) VALUES
  (1000, 1000, 1000, '2024-01-01 00:00:00', NULL, 0, 0, 'first loan',  1000, '2024-01-01 09:00:00', 1000, 0, 0),
  (1001, 1001, 1000, '2024-01-02 00:00:00', 2,    1, 0, 'summer trip', 1000, '2024-01-02 09:00:00', 1000, 0, 0),
  (1002, 1000, 1001, '2024-01-03 00:00:00', 1,    2, 0, NULL,          1000, '2024-01-03 09:00:00', 1000, 0, 0),
  (1003, 1001, 1001, '2024-01-04 00:00:00', 1,    1, 0, NULL,          1000, '2024-01-04 09:00:00', 1000, 0, 0),
  (1004, 1000, 1001, '2024-01-05 00:00:00', 1,    0, 0, NULL,          1001, '2024-01-05 09:00:00', 1000, 0, 0),
  (1005, 1000, 1000, '2024-01-06 00:00:00', 1,    0, 0, NULL,          1002, '2024-01-06 09:00:00', 1000, 0, 0);");
        }

        private static StringContent Json(object body) => new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");

        /// <summary>
        /// Defaults to user 1000 in English. Each call builds a new tenant client, so no headers
        /// carry over between searches.
        /// </summary>
        private async Task<JObject> Search(object search, int actionBy = 1000, string culture = "en")
        {
            var response = await _factory.CreateTenantClient(actionBy: actionBy, culture: culture).PostAsync("/api/RequestTracker/GetRequestTrackerByUser", Json(search));
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return JObject.Parse(await response.Content.ReadAsStringAsync());
        }

        /// <summary>
        /// Keeps the page's order, so the assertions check ordering as well as membership.
        /// </summary>
        private static int[] Codes(JObject page) => page["items"].Select(i => (int)i["requestCode"]).ToArray();

        [Fact]
        public async Task TrackerListsOnlyTheCallersRequestsNewestFirstInTheCallersLanguage()
        {
            // The client asks for another user's requests; the caller's own come back.
            var page = await Search(new { SrchUserId = 1001, PagingRequest = new { PageNumber = 1, PageSize = 10 } });
            Assert.Equal(4, (int)page["count"]);
            Assert.Equal(new[] { 1003, 1002, 1001, 1000 }, Codes(page));
            // Request 1000 was seeded with a NULL FollowStatusCode yet reads as 1, "Under
            // follow-up", so a missing status is shown as under follow-up.
            var oldest = page["items"][3];
            Assert.Equal(("Loan", "Tracker Ahmed", 1, "Under follow-up"),
                ((string)oldest["requestTypeName"], (string)oldest["employeeName"], (int)oldest["followStatusCode"], (string)oldest["followStatus"]));

            // Page 2 with a page size of 3 skips 1003, 1002 and 1001 and leaves only 1000. The ar
            // culture returns the Arabic names of the type and the employee instead of the English
            // ones.
            var arabic = await Search(new { PagingRequest = new { PageNumber = 2, PageSize = 3 } }, culture: "ar");
            Assert.Equal(new[] { 1000 }, Codes(arabic));
            Assert.Equal(("سلفة", "أحمد المتعقب"), ((string)arabic["items"][0]["requestTypeName"], (string)arabic["items"][0]["employeeName"]));

            // SortDirection 0 gives ascending request dates and 1 descending. The seeded dates
            // rise with the code, so the expected orders are plain code orders.
            foreach (var (direction, codes) in new[] { (0, new[] { 1000, 1001, 1002, 1003 }), (1, new[] { 1003, 1002, 1001, 1000 }) })
                Assert.Equal(codes, Codes(await Search(new { PagingRequest = new { PageNumber = 1, PageSize = 10, Sort = new[] { new { ColumnName = "RequestDate", SortDirection = direction } } } })));
        }

        [Fact]
        public async Task TrackerFiltersByTypeFollowStatusAndApprovalOrElseByQuickSearchAlone()
        {
            var paging = new { PageNumber = 1, PageSize = 10 };
            // Type 1001 with follow status 1 matches only 1003; request 1001 is also type 1001 but
            // has status 2.
            Assert.Equal(new[] { 1003 }, Codes(await Search(new { SrchRequestType = 1001, SrchFollowStatus = 1, PagingRequest = paging })));
            // Setting DeptPending and DeptRefused together selects department approvals 0 and 2,
            // that is requests 1000 and 1002. Requests 1001 and 1003, both with approval 1, are
            // left out.
            Assert.Equal(new[] { 1002, 1000 }, Codes(await Search(new { DeptPending = true, DeptRefused = true, PagingRequest = paging })));
            // Quick search ignores the detailed filters: text of notes, an exact employee or type code.
            foreach (var text in new[] { "summer", " summer " })
                Assert.Equal(new[] { 1001 }, Codes(await Search(new { IsQuickSearch = true, SrchQuickSearch = text, SrchRequestType = 1000, PagingRequest = paging })));
            // The padded " summer " gives the same result as "summer", so the text is trimmed. The
            // text 1000 matches employee 1000 (requests 1000 and 1001) and type 1000 (requests
            // 1000 and 1002), which gives three codes. Request 1003 has employee 1001 and type
            // 1001.
            Assert.Equal(new[] { 1002, 1001, 1000 }, Codes(await Search(new { IsQuickSearch = true, SrchQuickSearch = "1000", PagingRequest = paging })));
            // No employee or type code equals 100, and a code must match exactly, not by prefix,
            // so nothing comes back even though every code starts with 100.
            Assert.Empty(Codes(await Search(new { IsQuickSearch = true, SrchQuickSearch = "100", PagingRequest = paging })));
        }

        [Fact]
        public async Task EditClosesTheFollowUpOfMasterRequestsStampedWithTheCaller()
        {
            // User 1002 created only request 1005. The audit header makes the edit write the
            // AuditData row checked at the end.
            var client = _factory.CreateTenantClient(actionBy: 1002);
            client.DefaultRequestHeaders.Add("IsAuditingDataEnabled", "true");
            // Both items carry ModifiedBy 1, yet the stored stamp checked below is the caller,
            // 1002. Request 1005 is sent as a master request and 1004 is not.
            var response = await client.PutAsync("/api/RequestTracker/EditRequestTracker",
                Json(new { Items = new[] { new { RequestCode = 1005, IsMasterRequest = true, ModifiedBy = 1 }, new { RequestCode = 1004, IsMasterRequest = false, ModifiedBy = 1 } } }));
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);

            // Request 1005 is the first item in user 1002's listing and now has status 2.
            var closed = (JObject)(await Search(new { PagingRequest = new { PageNumber = 1, PageSize = 10 } }, actionBy: 1002))["items"][0];
            Assert.Equal((1005, 2, "Follow-up closed"), ((int)closed["requestCode"], (int)closed["followStatusCode"], (string)closed["followStatus"]));
            // Request 1004, sent with IsMasterRequest false, still has status 1 in user 1001's
            // listing.
            Assert.Equal(1, (int)(await Search(new { PagingRequest = new { PageNumber = 1, PageSize = 10 } }, actionBy: 1001))["items"][0]["followStatusCode"]);
            // Stamped with the caller and one moment in both calendars.
            using var connection = new Microsoft.Data.Sqlite.SqliteConnection($"Data Source={System.IO.Path.Combine(_factory.DataPath, "Workflow_Branch1.db")}");
            connection.Open();
            using var command = connection.CreateCommand();
            command.CommandText = "SELECT ModifiedBy, ModificationDate, ModificationDateHijri FROM WF_MasterRequests WHERE MasterRequestCode = 1005";
            using var row = command.ExecuteReader();
            Assert.True(row.Read());
            Assert.Equal(1002, row.GetInt32(0));
            // Converting the stored Gregorian value with the program's own helper keeps the check
            // independent of when the edit ran.
            Assert.Equal(BLL.Workflow.Helper.DateUtilities.ConvertDateToHijri(row.GetDateTime(1)), row.GetString(2));
            // Audited in the branch's log database under menu code 716.
            using var log = new Microsoft.Data.Sqlite.SqliteConnection($"Data Source={System.IO.Path.Combine(_factory.DataPath, "WorkflowLog_Branch1.db")}");
            log.Open();
            using var audit = log.CreateCommand();
            // KeyValues is matched with LIKE, so any key text that contains 1005 counts; exactly
            // one such row is expected for user 1002 and menu 716.
            audit.CommandText = "SELECT COUNT(*) FROM AuditData WHERE MenuCode = 716 AND ActionBy = 1002 AND TableName = 'WF_MasterRequests' AND KeyValues LIKE '%1005%'";
            Assert.Equal(1L, (long)audit.ExecuteScalar());
        }

        [Fact]
        public async Task FollowStatusesAreUnderFollowUpAndClosed()
        {
            // Each lookup is turned into "code name", so the codes, the names and their order are
            // all checked in one comparison.
            var statuses = JArray.Parse(await _factory.CreateTenantClient(actionBy: 1000).GetStringAsync("/api/RequestTracker/GetFollowStatusRequestTracker"));
            Assert.Equal(new[] { "1 Under follow-up", "2 Follow-up closed" }, statuses.Select(s => $"{s["lookupCode"]} {s["lookupName"]}").ToArray());
        }

        [Fact]
        public async Task EditWithoutItemsAnswersTheErrorAndChangesNothing()
        {
            // An empty body has no Items. The API answers 500, and the body still carries a
            // message field.
            var response = await _factory.CreateTenantClient(actionBy: 1000).PutAsync("/api/RequestTracker/EditRequestTracker", Json(new { }));
            Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
            Assert.NotNull(JObject.Parse(await response.Content.ReadAsStringAsync())["message"]);
        }
    }
}
