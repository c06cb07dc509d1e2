// Stand-in for the outside work-item tracker (the Azure DevOps server behind helpdesk requests),
// not rebuilt: it keeps the work items of this process in memory so the helpdesk paths can run.
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;

namespace DALTATO.WorkItems
{
    public class WorkItemTrackerClient
    {
        private static readonly ConcurrentDictionary<int, (string State, string Comment)> Items = new();
        private static int _lastId;

        /// <summary>
        /// Opens a work item in state "New" and returns its id.
        /// </summary>
        public Task<int> CreateWorkItemAsync(string title, string description)
        {
            int id = Interlocked.Increment(ref _lastId);
            Items[id] = ("New", description);
            return Task.FromResult(id);
        }

        /// <summary>
        /// Sets the work item's state; false when the tracker has no such item.
        /// </summary>
        public Task<bool> SetStateAsync(int workItemId, string state)
        {
            if (!Items.TryGetValue(workItemId, out var item))
                return Task.FromResult(false);
            Items[workItemId] = (state, item.Comment);
            return Task.FromResult(true);
        }

        /// <summary>
        /// The work item's state and latest comment; null when the tracker has no such item.
        /// </summary>
        public Task<(string State, string Comment)?> GetStateAsync(int workItemId)
        {
            return Task.FromResult(Items.TryGetValue(workItemId, out var item) ? item : ((string, string)?)null);
        }
    }
}
