using System.Collections.Generic;

namespace Models.Workflow.PurchasesRequests.Dto
{
    /// <summary>
    /// A consolidated purchases request to add or edit: the master request, its subject and the
    /// purchases requests it gathers.
    /// </summary>
    public class WfConslidatedPurchasesRequestSaveDto : WfMasterRequestDto
    {
        public string Subject { get; set; }
        public List<int> PurchasesRequestCodes { get; set; } = new List<int>();
    }
}
