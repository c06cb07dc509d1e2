/*
 * Drives the UserType API over HTTP with branch 1's tenant headers: add, edit, read, list, link
 * disclaimer conditions and delete. It also checks the audit rows written to branch 1's log
 * database, and the answer every endpoint gives for a user type code that does not exist. The
 * disclaimer conditions are inserted with raw SQL before the API links them.
 */
using Models.Workflow;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace Workflow.Tests
{
    [Collection("api")]
    public class UserTypeTests
    {
        private readonly WorkflowApiFactory _factory;

        public UserTypeTests(WorkflowApiFactory factory)
        {
            _factory = factory;
        }

        /// <summary>
        /// Serializes with Newtonsoft.Json into a UTF-8 body labelled application/json.
        /// </summary>
        private static StringContent Json(object value) => new StringContent(JsonConvert.SerializeObject(value), Encoding.UTF8, "application/json");

        [Fact]
        public async Task UserTypesAreAddedEditedReadDisclaimerConditionsSavedAndDeleted()
        {
            var client = _factory.CreateTenantClient(actionBy: 3001);
            // The condition rows must exist before the API can link user types to them.
            _factory.ExecuteOnBranch("INSERT INTO DisclaimerCondition (DisclaimerConditionCode) VALUES (3001), (3002), (3003);");

            // POST answers with the saved code as its plain body, expected here to be "3001".
            Assert.Equal("3001", await (await client.PostAsync("/api/UserType", Json(new UserTypeDto { UserTypeCode = 3001, Name = "Clerk", ArabicName = "كاتب", HaveEmployee = true }))).Content.ReadAsStringAsync());
            Assert.Equal("3002", await (await client.PostAsync("/api/UserType", Json(new UserTypeDto { UserTypeCode = 3002, Name = "Auditor", ArabicName = "مدقق" }))).Content.ReadAsStringAsync());
            // PUT replaces the name, the Arabic name and HaveEmployee of the existing 3002.
            Assert.Equal(HttpStatusCode.OK, (await client.PutAsync("/api/UserType", Json(new UserTypeDto { UserTypeCode = 3002, Name = "Chief auditor", ArabicName = "كبير المدققين", HaveEmployee = false }))).StatusCode);

            var edited = JsonConvert.DeserializeObject<UserTypeDto>(await client.GetStringAsync("/api/UserType/3002"));
            // The tuple checks all three edited fields at once. The cast matches the nullable
            // HaveEmployee.
            Assert.Equal(("Chief auditor", "كبير المدققين", (bool?)false), (edited.Name, edited.ArabicName, edited.HaveEmployee));
            Assert.Equal("Clerk", JsonConvert.DeserializeObject<UserTypeDto>(await client.GetStringAsync("/api/UserType/3001")).Name);
            foreach (var route in new[] { "/api/UserType", "/api/UserType/GetAllUserTypes" })
            {
                var all = JsonConvert.DeserializeObject<List<UserTypeDto>>(await client.GetStringAsync(route));
                // Both list routes are checked. Other tests add user types to the same branch, so
                // only 3001 and 3002 are compared, expected in that order.
                Assert.Equal(new[] { "Clerk", "Chief auditor" }, all.Where(u => u.UserTypeCode is 3001 or 3002).Select(u => u.Name));
            }
            // The maximum code can only be 3002 or higher, because 3002 exists and other tests may
            // have added larger codes.
            Assert.True(int.Parse(await client.GetStringAsync("/api/UserType/GetMaxCode")) >= 3002);

            // Saving replaces the stored set of conditions.
            foreach (var codes in new[] { new List<int> { 3003, 3001 }, new List<int> { 3002, 3003 } })
            {
                // The first save links {3003, 3001}; the second links {3002, 3003} to the same
                // user type.
                var saved = await client.PostAsync("/api/UserType/SaveUserTypeDisclaimerCondition", Json(new SaveUserTypeDisclaimerConditionDto { UserTypeCode = 3001, DisclaimerConditionCodes = codes }));
                Assert.Equal(HttpStatusCode.OK, saved.StatusCode);
            }
            var conditions = JsonConvert.DeserializeObject<List<UserTypeDisclaimerConditionDto>>(await client.GetStringAsync("/api/UserType/GetUserTypeDisclaimerCondition/3001"));
            // Only the second set remains; 3001 is gone, so the later save replaced the earlier
            // links instead of adding to them.
            Assert.Equal(new[] { 3002, 3003 }, conditions.Select(c => c.DisclaimerConditionCode));

            // A user type that still has conditions is deleted with them.
            Assert.Equal(HttpStatusCode.OK, (await client.DeleteAsync("/api/UserType/3001")).StatusCode);
            // After deletion, reading 3001 gets the same 400 answer as a code that never existed.
            Assert.Equal(HttpStatusCode.BadRequest, (await client.GetAsync("/api/UserType/3001")).StatusCode);
            // The links were deleted with the user type.
            Assert.Empty(JArray.Parse(await client.GetStringAsync("/api/UserType/GetUserTypeDisclaimerCondition/3001")));
        }

        [Fact]
        public async Task AuditRowOfAnAddedUserTypeHoldsItsSavedCode()
        {
            var client = _factory.CreateTenantClient(actionBy: 9001);
            client.DefaultRequestHeaders.Add("IsAuditingDataEnabled", "true");
            client.DefaultRequestHeaders.Add("MenuCode", "9001");
            // No UserTypeCode is set, so the code in the response is the one the program assigned.
            var code = await (await client.PostAsync("/api/UserType", Json(new UserTypeDto { Name = "Audited 9001", ArabicName = "مدقق" }))).Content.ReadAsStringAsync();

            // QueryLog returns the first column of the first row. The Added row's NewValues JSON
            // is expected to carry the assigned code, not the unset one the request sent.
            var newValues = (string)_factory.QueryLog("SELECT NewValues FROM AuditData WHERE MenuCode = 9001 AND Action = 'Added'");
            Assert.Equal(int.Parse(code), (int)JObject.Parse(newValues)["UserTypeCode"]);

            // Linking disclaimer conditions to the user type is audited too.
            _factory.ExecuteOnBranch("INSERT INTO DisclaimerCondition (DisclaimerConditionCode) VALUES (9001);");
            await client.PostAsync("/api/UserType/SaveUserTypeDisclaimerCondition", Json(new SaveUserTypeDisclaimerConditionDto { UserTypeCode = int.Parse(code), DisclaimerConditionCodes = new List<int> { 9001 } }));
            // LIKE matches the link's serialized JSON, and exactly one Added row with it is
            // expected.
            Assert.Equal(1L, _factory.QueryLog("SELECT COUNT(*) FROM AuditData WHERE MenuCode = 9001 AND Action = 'Added' AND NewValues LIKE '%\"DisclaimerConditionCode\":9001%'"));
        }

        [Fact]
        public async Task MissingUserTypeIsAnsweredWithNoDataEverywhere()
        {
            var client = _factory.CreateTenantClient(actionBy: 3001);
            // All four calls use 3999, a code that none of the tests add.
            var answers = new[]
            {
                await client.GetAsync("/api/UserType/3999"),
                await client.PutAsync("/api/UserType", Json(new UserTypeDto { UserTypeCode = 3999, Name = "None" })),
                await client.DeleteAsync("/api/UserType/3999"),
                await client.PostAsync("/api/UserType/SaveUserTypeDisclaimerCondition", Json(new SaveUserTypeDisclaimerConditionDto { UserTypeCode = 3999 })),
            };
            foreach (var answer in answers)
            {
                // Each endpoint answers 400 with a JSON body whose "message" is "No data found.".
                Assert.Equal(HttpStatusCode.BadRequest, answer.StatusCode);
                Assert.Equal("No data found.", (string)JObject.Parse(await answer.Content.ReadAsStringAsync())["message"]);
            }
        }
    }
}
