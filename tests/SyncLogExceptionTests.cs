using DAL.Workflow.Models;
using DALTATO.ExtensionMethods.Paging;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace Workflow.Tests
{
    [Collection("api")]
    public class SyncLogExceptionTests
    {
        private readonly WorkflowApiFactory _factory;

        public SyncLogExceptionTests(WorkflowApiFactory factory)
        {
            _factory = factory;
        }

        [Fact]
        public async Task LoggedExceptionsAreSearchedByEachCriterionAndPaged()
        {
            var client = _factory.CreateTenantClient(actionBy: 3001);
            _factory.ExecuteOnBranch(@"
INSERT INTO SyncLogException (SyncLogExceptionCode, RequestTypeId, RequestCode, EmployeeCode, ExceptionMessage, CreationDate) VALUES
    (3001, 3001, 1, 3001, 'Payroll unreachable', '2031-05-01 08:00:00'),
    (3002, 3001, 2, 3002, 'Employee missing',    '2031-05-02 09:30:00'),
    (3003, 3002, 3, 3001, 'Duplicate row',       '2031-05-02 23:59:00'),
    (3004, 3002, 4, 3002, 'Timeout',             '2031-05-03 00:00:00'),
    (3005, 3002, 5, 3001, 'Timeout',             '2031-05-04 12:00:00');");

            async Task<PagingResult<SyncLogExceptionModel>> Search(SyncLogExceptionSearchModel search)
            {
                var answer = await client.PostAsync("/api/SyncLogException/GetPaginatedSyncLogExceptions", new StringContent(JsonConvert.SerializeObject(search), Encoding.UTF8, "application/json"));
                return JsonConvert.DeserializeObject<PagingResult<SyncLogExceptionModel>>(await answer.Content.ReadAsStringAsync());
            }
            string Codes(PagingResult<SyncLogExceptionModel> page) => string.Join(",", page.Items.Select(p => p.SyncLogExceptionCode));

            var byType = await Search(new SyncLogExceptionSearchModel { SrchRequestTypeId = 3002, PageSize = 2 });
            Assert.Equal((3, "3005,3004"), (byType.Count, Codes(byType)));
            var byEmployee = await Search(new SyncLogExceptionSearchModel { SrchEmployeeCode = 3001, PageNumber = 2, PageSize = 2 });
            Assert.Equal((3, "3001"), (byEmployee.Count, Codes(byEmployee)));
            // The date bounds take whole days.
            var byDates = await Search(new SyncLogExceptionSearchModel { SrchFromDate = new DateTime(2031, 5, 2, 12, 0, 0), SrchToDate = new DateTime(2031, 5, 2, 1, 0, 0) });
            Assert.Equal((2, "3003,3002"), (byDates.Count, Codes(byDates)));

            var all = await Search(new SyncLogExceptionSearchModel { PageSize = 1000 });
            Assert.Subset(all.Items.Select(p => p.SyncLogExceptionCode).ToHashSet(), new[] { 3001, 3002, 3003, 3004, 3005 }.ToHashSet());
            Assert.Equal(all.Count, all.Items.Count);
            Assert.Equal(2, (await Search(new SyncLogExceptionSearchModel { PageSize = 2 })).Items.Count);
        }
    }
}
