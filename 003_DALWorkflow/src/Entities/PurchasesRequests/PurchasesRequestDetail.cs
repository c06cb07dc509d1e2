/*
 * Holds one item line of a purchases request, joined to the request by MasterRequestCode, with an
 * optional unit and notes.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.PurchasesRequests
{
    /// <summary>
    /// An item line of a purchases request.
    /// </summary>
    [Table("WF_PurchasesRequestDetail")]
    public class PurchasesRequestDetail
    {
        [Key]
        public int PurchasesRequestDetailCode { get; set; }
        public int MasterRequestCode { get; set; }
        public int ItemCode { get; set; }
        public string ItemName { get; set; }
        public int? UnitCode { get; set; }
        /// <summary>
        /// Held to three decimal places with up to 15 digits before the point, so 2.5 is stored as
        /// 2.500.
        /// </summary>
        [Column(TypeName = "decimal(18, 3)")]
        public decimal Quantity { get; set; }
        public string Notes { get; set; }

        [ForeignKey(nameof(MasterRequestCode))]
        public virtual PurchasesRequest PurchasesRequest { get; set; }
    }
}
