using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.Academic
{
    /// <summary>
    /// The sponsorship detail of a master request: one row per request, keyed by its MasterRequestCode.
    /// </summary>
    public class Academic_Sponser
    {
        [Key]
        public int MasterRequestCode { get; set; }
        public int? FundStatusCode { get; set; }
        public int? TrackTypeCode { get; set; }
        public int? SubContractGroupCode { get; set; }
        public int? AssignmentCode { get; set; }

        [ForeignKey(nameof(MasterRequestCode))]
        public virtual WfMasterRequest MasterRequest { get; set; }
    }
}
