using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.Inventory
{
    /// <summary>
    /// The store transaction detail of a master request: store, transaction type and whether the
    /// request is closed.
    /// </summary>
    [Table("WF_StoreTransactionRequest")]
    public class StoreTransactionRequest
    {
        [Key]
        public int MasterRequestCode { get; set; }
        public int? StoreCode { get; set; }
        public byte? TransactionTypeCode { get; set; }
        public bool IsClosed { get; set; }

        [ForeignKey(nameof(MasterRequestCode))]
        public virtual WfMasterRequest MasterRequest { get; set; }
        public virtual ICollection<StoreTransactionRequestsDetail> StoreTransactionRequestsDetails { get; set; } = new HashSet<StoreTransactionRequestsDetail>();
    }
}
