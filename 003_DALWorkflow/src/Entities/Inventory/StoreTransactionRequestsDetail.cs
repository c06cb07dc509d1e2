/*
 * Holds one item line of a store transaction request, joined to the request by MasterRequestCode,
 * with an optional unit and notes.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.Inventory
{
    /// <summary>
    /// An item line of a store transaction request, with the quantity the store user issued.
    /// </summary>
    [Table("WF_StoreTransactionRequestsDetails")]
    public class StoreTransactionRequestsDetail
    {
        [Key]
        public int StoreTransactionRequestsDetailCode { get; set; }
        public int MasterRequestCode { get; set; }
        public int ItemCode { get; set; }
        public string ItemName { get; set; }
        public int? UnitCode { get; set; }
        /// <summary>
        /// Both quantities are held to three decimal places, with up to 15 digits before the point.
        /// IssuedQuantity can be null, which differs from an issued quantity of 0.
        /// </summary>
        [Column(TypeName = "decimal(18, 3)")]
        public decimal Quantity { get; set; }
        [Column(TypeName = "decimal(18, 3)")]
        public decimal? IssuedQuantity { get; set; }
        public string Notes { get; set; }

        [ForeignKey(nameof(MasterRequestCode))]
        public virtual StoreTransactionRequest StoreTransactionRequest { get; set; }
    }
}
