/*
 * A purchases request with an optional store, a subject, its item lines, and the code of the
 * consolidated request it belongs to, if any.
 */
using System;
using System.Collections.Generic;

namespace Models.Workflow.PurchasesRequests.Dto
{
    public class PurchasesRequestDto
    {
        public int MasterRequestCode { get; set; }
        public int? StoreCode { get; set; }
        public string Subject { get; set; }
        public int? ConslidatedPurchasesRequestCode { get; set; }
        public List<PurchasesRequestDetailDto> PurchasesRequestDetails { get; set; }
    }
}
