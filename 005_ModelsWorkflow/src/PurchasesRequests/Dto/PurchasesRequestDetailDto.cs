/*
 * One item line of a purchases request, linked by master request code: item code and name, an
 * optional unit, a decimal quantity, and notes.
 */
namespace Models.Workflow.PurchasesRequests.Dto
{
    public class PurchasesRequestDetailDto
    {
        public int PurchasesRequestDetailCode { get; set; }
        public int MasterRequestCode { get; set; }
        public int ItemCode { get; set; }
        public string ItemName { get; set; }
        public int? UnitCode { get; set; }
        public decimal Quantity { get; set; }
        public string Notes { get; set; }
    }
}
