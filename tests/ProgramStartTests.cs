/*
 * Starts the program through the shared factory and checks what it serves: the root answer in
 * Development and in Production, the sample forecast route, and the routes listed in the Swagger
 * document. It also checks that every service registered from the program's own three assemblies
 * resolves from one scope.
 */
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace Workflow.Tests
{
    [Collection("api")]
    public class ProgramStartTests
    {
        private readonly WorkflowApiFactory _factory;

        public ProgramStartTests(WorkflowApiFactory factory)
        {
            _factory = factory;
        }

        [Fact]
        public async Task ProgramAnswersListsItsRoutesAndResolvesEveryService()
        {
            // In Development the Swagger UI sits at the root; elsewhere the root answers with the
            // program's own text.
            var client = _factory.CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });
            // Redirects are not followed, so the Location header of the root's answer can be read
            // directly.
            Assert.Equal("index.html", (await client.GetAsync("/")).Headers.Location?.OriginalString);
            // A host derived for the Production environment has its own client; disposing it
            // leaves the shared factory running.
            using (var production = _factory.WithWebHostBuilder(b => b.UseEnvironment("Production")))
                Assert.Equal("Workflow API is running.", await production.CreateClient().GetStringAsync("/"));
            // The forecast route answers an array of exactly five entries.
            Assert.Equal(5, JArray.Parse(await client.GetStringAsync("/WeatherForecast")).Count);

            // Route names are the property names of the document's paths object.
            var paths = JObject.Parse(await client.GetStringAsync("/swagger/v1/swagger.json"))["paths"].ToObject<JObject>().Properties().Select(p => p.Name).ToList();
            Assert.Contains("/api/RequestTracker/GetRequestTrackerByUser", paths);
            Assert.Contains("/api/UserType/SaveUserTypeDisclaimerCondition", paths);
            Assert.Contains("/api/UsersTrackNotification/GetUsersTrackNotification", paths);
            Assert.Contains("/api/SyncLogException/GetPaginatedSyncLogExceptions", paths);
            Assert.Contains("/api/PurchasesRequest/GetSummaryDetailsOfPurchasesRequests", paths);
            Assert.Contains("/WeatherForecast", paths);

            using var scope = _factory.Services.CreateScope();
            // Only descriptors with a concrete implementation type from BLL, DAL or API are kept.
            // Open generic service types are skipped because they cannot be resolved without type
            // arguments.
            var ownServices = _factory.RegisteredServices
                .Where(d => d.ImplementationType != null && !d.ServiceType.IsGenericTypeDefinition
                    && d.ImplementationType.Assembly.GetName().Name is "BLL.Workflow" or "DAL.Workflow" or "API.Workflow")
                .ToList();
            // Requiring more than 200 services keeps the loop from passing trivially on an empty
            // or shrunken selection.
            Assert.True(ownServices.Count > 200);
            // GetRequiredService throws when a registration cannot be built, so a single
            // unresolvable dependency fails the test.
            foreach (var descriptor in ownServices)
                Assert.NotNull(scope.ServiceProvider.GetRequiredService(descriptor.ServiceType));
        }
    }
}
