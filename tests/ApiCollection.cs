using Xunit;

namespace Workflow.Tests
{
    /// <summary>
    /// The program keeps its connection state in static members, so the tests share one program
    /// and run one after the other.
    /// </summary>
    [CollectionDefinition("api")]
    public class ApiCollection : ICollectionFixture<WorkflowApiFactory>
    {
    }
}
