using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.PurchasesRequests
{
    /// <summary>
    /// The consolidated purchases detail of a master request: it gathers purchases requests and
    /// records whether a purchases order was made for it.
    /// </summary>
    [Table("WF_ConslidatedPurchasesRequest")]
    public class ConslidatedPurchasesRequest
    {
        [Key]
        public int MasterRequestCode { get; set; }
        public string Subject { get; set; }
        public bool HasPurchasesOrder { get; set; }

        [ForeignKey(nameof(MasterRequestCode))]
        public virtual WfMasterRequest MasterRequest { get; set; }
        public virtual ICollection<PurchasesRequest> PurchasesRequests { get; set; } = new HashSet<PurchasesRequest>();
    }
}
