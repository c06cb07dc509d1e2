/*
 * Groups purchases requests under one master request, with a subject and a flag for whether a
 * purchases order exists.
 */
using System.Collections.Generic;

namespace Models.Workflow.PurchasesRequests.Dto
{
    public class ConslidatedPurchasesRequestDto
    {
        public int MasterRequestCode { get; set; }
        public string Subject { get; set; }
        public bool HasPurchasesOrder { get; set; }
        public List<PurchasesRequestDto> PurchasesRequests { get; set; }
    }
}
