/*
 * One item line of a store transaction request, linked back by master request code: item code and
 * name, an optional unit, the requested decimal quantity, and notes.
 */
namespace Models.Workflow.InventoryRequests.Dto
{
    public class StoreTransactionRequestsDetailsDto
    {
        public int StoreTransactionRequestsDetailCode { get; set; }
        public int MasterRequestCode { get; set; }
        public int ItemCode { get; set; }
        public string ItemName { get; set; }
        public int? UnitCode { get; set; }
        /// <summary>
        /// The requested amount; IssuedQuantity is held apart and is nullable, so a line can exist
        /// with nothing issued on it.
        /// </summary>
        public decimal Quantity { get; set; }
        /// <summary>
        /// The quantity the store user issues when signing.
        /// </summary>
        public decimal? IssuedQuantity { get; set; }
        public string Notes { get; set; }
    }
}
