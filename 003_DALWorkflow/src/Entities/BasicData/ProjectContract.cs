using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.BasicData
{
    /// <summary>
    /// Links a contract to a finger area project it applies in.
    /// </summary>
    [Table("WF_ProjectContracts")]
    public class ProjectContract
    {
        [Key]
        public int ProjectContractCode { get; set; }
        public int ContractCode { get; set; }
        public int FingerAreaProjectsCode { get; set; }
    }
}
