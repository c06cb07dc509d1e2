/*
 * Describes a store transaction request under a master request code: an optional store and
 * transaction type, a closed flag, and its item detail rows.
 */
using System.Collections.Generic;

namespace Models.Workflow.InventoryRequests.Dto
{
    public class StoreTransactionRequestDto
    {
        public int MasterRequestCode { get; set; }
        public int? StoreCode { get; set; }
        public byte? TransactionTypeCode { get; set; }
        public bool IsClosed { get; set; }
        public List<StoreTransactionRequestsDetailsDto> StoreTransactionRequestsDetails { get; set; }
    }
}
