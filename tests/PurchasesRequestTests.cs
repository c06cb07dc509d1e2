/*
 * Exercises the purchases request API as two users on a one-step track. The requester adds two
 * requests, finds their codes by searching, then edits, reads, sums and deletes them. The test
 * also waits for the signer's mail in the sink folder and checks that the signer may not delete.
 * The constructor seeds before each test with codes in the 2000 range, separate from other tests
 * on the shared branch. It also points request type 90 at the current sink port, because that row
 * may already exist with another port.
 */
using Models.Workflow.Resource;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace Workflow.Tests
{
    [Collection("api")]
    public class PurchasesRequestTests
    {
        /// <summary>
        /// These security user codes are sent as the tenant client's acting user, so they must
        /// match the SecurityUser rows seeded below.
        /// </summary>
        private const int Requester = 2011, Signer = 2012;
        private readonly WorkflowApiFactory _factory;

        public PurchasesRequestTests(WorkflowApiFactory factory)
        {
            _factory = factory;
            _ = factory.Services; // starts the program, which creates the branch databases
            // Requester 2001 (user 2011) files along track 2000, whose one step is signed by
            // employee 2002 (user 2012); request type 90 mails through the sink. INSERT OR IGNORE:
            // a REPLACE would cascade to the requests of the earlier tests.
            _factory.ExecuteOnBranch($@"
                INSERT OR IGNORE INTO WF_RequestStatus (RequestStatusId, RequestStatusName, RequestStatusNameEn) VALUES (0, 'Pending', 'Pending');
                INSERT OR IGNORE INTO EmployeesExtend (EmployeeCode) VALUES (2001), (2002);
                INSERT OR IGNORE INTO Employees (EmployeeCode, Name, Arabic_Name, SectionCode, EMail, Active, IsActive) VALUES
                    (2001, 'Requester 2001', 'Requester 2001', NULL, 'requester2001@example.com', 1, 1),
                    (2002, 'Signer 2002', 'Signer 2002', NULL, 'signer2002@example.com', 1, 1);
                INSERT OR IGNORE INTO SecurityUser (SecurityUserCode, UserName, Name, Arabic_Name, EmployeeCode, UserTypeCode, IsActive, AttendanceByProject, RecieveEmailNotifications, IsGeneral) VALUES
                    ({Requester}, 'requester2011', 'Requester 2001', 'Requester 2001', 2001, 1, 1, 0, 1, 0),
                    ({Signer}, 'signer2012', 'Signer 2002', 'Signer 2002', 2002, 2, 1, 0, 1, 0);
                INSERT OR IGNORE INTO WF_RequestType (RequestTypeId, RequestTypeName, RequestTypeNameEn, SenderHostName, SenderFrom, SenderName, SenderPort, IsEnableSSL, SendEmailNotification, IsUsed, IsMobile, CanDelegation, DisplayUserName, IsArchive, IsEditable, WorkedByDefaultContract, WorkedByAssignmentContract, SendNotifToEmployee, IsMasterRequest, CategoryCode, SignatureApprovedCommentMandatory, SignatureRefusedComentMandatory, AsyncWhatsAppMessage, IsSmartRequest, IsAffectOnHR, IsRequestClosed, IsSignatureClosed) VALUES
                    (90, 'Purchases', 'Purchases', '127.0.0.1', 'workflow@example.com', 'Workflow', {_factory.Sink.Port}, 1, 1, 1, 0, 0, 0, 0, 1, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 0);
                UPDATE WF_RequestType SET SenderHostName = '127.0.0.1', SenderFrom = 'workflow@example.com', SenderPort = {_factory.Sink.Port} WHERE RequestTypeId = 90;
                INSERT OR IGNORE INTO WF_Track (TrackId, TrackName, TrackNameEn, IsOrdered, IsOverloadBudget, IgnoreDuplicateUser, SkippSendEmailAfterTrack, RequestTypeId, IsDefault, IsBridge, IsSkippable, MaxDaysCount, IsClosed, IsActive, AllowSkipPenaltyReq, IsAppraisal, IsPromotion) VALUES
                    (2000, 'Purchases 2000', 'Purchases 2000', 1, 0, 0, 0, 90, 0, 0, 0, 0, 0, 1, 0, 0, 0);
                INSERT OR IGNORE INTO WF_TrackDetails (TrackDetailId, TrackId, StepNumber, UserTypeId, UserId, Skippable, IsRecommandOnly) VALUES
                    (2000, 2000, 1, 2, {Signer}, 0, 0);
                INSERT OR IGNORE INTO WF_EmailTemplate (EmailTemplateCode, EmailTemplateTypeCode, RequestTypeCode, Subject, Body) VALUES
                    (2000, 1, 90, 'Purchases request to sign', '<p>Request @Model.RequestCode of @Model.EmployeeName</p>');");
        }

        /// <summary>
        /// Serialises with Newtonsoft's defaults, so property names go out as written in the
        /// anonymous objects.
        /// </summary>
        private static StringContent Json(object value) => new StringContent(JsonConvert.SerializeObject(value), Encoding.UTF8, "application/json");

        /// <summary>
        /// Builds one request on track 2000 for employee 2001, with a single line for item 2001.
        /// Only the subject and the quantity change, and the tests use these to pick out their own
        /// requests and to check the summed quantity.
        /// </summary>
        private static object Request(string subject, decimal quantity) => new
        {
            TrackCode = 2000,
            EmployeeCode = 2001,
            RequestDate = DateTime.Today,
            PurchasesRequestNavigations = new { StoreCode = 1, Subject = subject, PurchasesRequestDetails = new[] { new { ItemCode = 2001, ItemName = "A4 paper", UnitCode = 1, Quantity = quantity } } }
        };

        /// <summary>
        /// Each call makes a new tenant client acting as the given user. The IsSendMail header is
        /// set on every client, and the test's wait for the signer's mail relies on it.
        /// </summary>
        private HttpClient Client(int actionBy)
        {
            var client = _factory.CreateTenantClient(actionBy: actionBy);
            client.DefaultRequestHeaders.Add("IsSendMail", "true");
            return client;
        }

        private async Task<int[]> AddTwoAndFindThem(HttpClient client, string subject)
        {
            // Posts quantity 5 and then quantity 3 of the same item. The response body becomes the
            // failure message if a post is refused.
            foreach (var quantity in new[] { 5m, 3m })
            {
                var post = await client.PostAsync("/api/PurchasesRequest", Json(Request(subject, quantity)));
                Assert.True(post.IsSuccessStatusCode, await post.Content.ReadAsStringAsync());
            }
            // The search by employee 2001 also returns requests from other tests and runs. The
            // results are narrowed to this subject and the codes sorted ascending, so codes[0] is
            // the lower code.
            var search = await client.PostAsync("/api/PurchasesRequest/SearchPurchasesRequest", Json(new { SrchEmployeeId = 2001, PageSize = 100 }));
            Assert.True(search.IsSuccessStatusCode, await search.Content.ReadAsStringAsync());
            return JObject.Parse(await search.Content.ReadAsStringAsync())["items"]
                .Where(i => (string)i["subject"] == subject).Select(i => (int)i["masterRequestCode"]).OrderBy(c => c).ToArray();
        }

        [Fact]
        public async Task PurchasesRequestIsAddedEditedReadSummedListedMailedAndDeleted()
        {
            var client = Client(Requester);
            var codes = await AddTwoAndFindThem(client, "Paper 2000");
            // Two codes show that both posts were stored and found under this subject.
            Assert.Equal(2, codes.Length);

            // The client edits the request as it read it.
            var request = JObject.Parse(await client.GetStringAsync($"/api/PurchasesRequest/{codes[0]}"));
            // Only the subject and the first line's quantity change; the rest of the body goes
            // back exactly as it was read.
            request["purchasesRequestNavigations"]["subject"] = "Paper 2000 edited";
            request["purchasesRequestNavigations"]["purchasesRequestDetails"][0]["quantity"] = 7;
            // These headers stay on this client for every later call in the test. Menu code 9002
            // is what the audit query below looks for.
            client.DefaultRequestHeaders.Add("IsAuditingDataEnabled", "true");
            client.DefaultRequestHeaders.Add("MenuCode", "9002");
            var put = await client.PutAsync($"/api/PurchasesRequest/{codes[0]}", new StringContent(request.ToString(), Encoding.UTF8, "application/json"));
            Assert.True(put.IsSuccessStatusCode, await put.Content.ReadAsStringAsync());
            request = JObject.Parse(await client.GetStringAsync($"/api/PurchasesRequest/{codes[0]}"));
            Assert.Equal("Paper 2000 edited", (string)request["purchasesRequestNavigations"]["subject"]);
            // The edit's audit row keeps the stored subject as the old one.
            var oldValues = (string)_factory.QueryLog("SELECT OldValues FROM AuditData WHERE MenuCode = 9002 AND Action = 'Modified' AND NewValues LIKE '%Paper 2000 edited%'");
            Assert.Equal("Paper 2000", (string)JObject.Parse(oldValues)["Subject"]);

            var details = JObject.Parse(await client.GetStringAsync($"/api/PurchasesRequest/GetDetails/{codes[0]}"));
            // The only signature belongs to the user of track step 1, and createdBy is the user
            // who posted.
            Assert.Equal(Signer, (int)details["wfMasterRequestsSignatures"].Single()["userCode"]);
            Assert.Equal(Requester, (int)details["createdBy"]);
            var withoutSignatures = JObject.Parse(await client.GetStringAsync($"/api/PurchasesRequest/GetWithOutSigById/{codes[0]}"));
            // The line read without signatures already holds the edited quantity, 7.
            Assert.Equal(7m, (decimal)withoutSignatures["purchasesRequestNavigations"]["purchasesRequestDetails"].Single()["quantity"]);

            // The summary adds quantities per item: 7 from the edited request plus 3 from the
            // other gives 10 for item 2001.
            var summary = JArray.Parse(await client.GetStringAsync($"/api/PurchasesRequest/GetSummaryDetailsOfPurchasesRequests?purchasesRequestCodes={codes[0]}, {codes[1]}"));
            Assert.Equal(10m, (decimal)summary.Single(s => (int)s["itemCode"] == 2001)["quantity"]);
            var notConsolidated = JArray.Parse(await client.GetStringAsync("/api/PurchasesRequest/GetNotConslidatedPurchasesRequests"));
            // Subset only requires both new codes to appear among the requests not yet
            // consolidated, since other requests may appear as well.
            Assert.Subset(notConsolidated.Select(p => (int)p["masterRequestCode"]).ToHashSet(), codes.ToHashSet());

            // The first signer's mail reaches the sink (sent on a background thread).
            for (int i = 0; i < 100 && !Directory.EnumerateFiles(_factory.Sink.Folder).Any(f => File.ReadAllText(f).Contains("signer2002@example.com")); i++)
                await Task.Delay(100);
            // The loop above waits up to about ten seconds. This assertion fails if no file
            // addressed to the signer arrived in that time.
            Assert.Contains(Directory.EnumerateFiles(_factory.Sink.Folder), f => File.ReadAllText(f).Contains("signer2002@example.com"));

            // The creator deletes the second request, and a read of it afterwards answers 404.
            Assert.True((await client.DeleteAsync($"/api/PurchasesRequest/{codes[1]}")).IsSuccessStatusCode);
            Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync($"/api/PurchasesRequest/{codes[1]}")).StatusCode);
        }

        [Fact]
        public async Task OnlyTheCreatorMayDeleteARequest()
        {
            // Uses its own subject so the codes found don't depend on the other test's requests.
            var codes = await AddTwoAndFindThem(Client(Requester), "Paper 2000 refused");

            // The signer did not create the request, so the API answers 400 with the resource
            // message in its message field.
            var delete = await Client(Signer).DeleteAsync($"/api/PurchasesRequest/{codes[0]}");
            Assert.Equal(HttpStatusCode.BadRequest, delete.StatusCode);
            Assert.Equal(WorkflowCommonRes.MsgCantDeleteRequestHaveAction, (string)JObject.Parse(await delete.Content.ReadAsStringAsync())["message"]);
        }
    }
}
