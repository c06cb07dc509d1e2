using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.PurchasesRequests
{
    /// <summary>
    /// The purchases detail of a master request: subject, store and the consolidated purchases
    /// request that gathered it (null while not consolidated).
    /// </summary>
    [Table("WF_PurchasesRequest")]
    public class PurchasesRequest
    {
        [Key]
        public int MasterRequestCode { get; set; }
        public int? StoreCode { get; set; }
        public string Subject { get; set; }
        public int? ConslidatedPurchasesRequestCode { get; set; }

        [ForeignKey(nameof(MasterRequestCode))]
        public virtual WfMasterRequest MasterRequest { get; set; }
        [ForeignKey(nameof(ConslidatedPurchasesRequestCode))]
        public virtual ConslidatedPurchasesRequest ConslidatedPurchasesRequest { get; set; }
        public virtual ICollection<PurchasesRequestDetail> PurchasesRequestDetails { get; set; } = new HashSet<PurchasesRequestDetail>();
    }
}
