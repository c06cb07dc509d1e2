/*
 * Lookup entity for contract kinds in WF_Contracts, with names, an active flag and the shared
 * CreateModify audit data.
 */
using SharedKernel.Global.Entities;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.BasicData
{
    /// <summary>
    /// A kind of employment contract.
    /// </summary>
    [Table("WF_Contracts")]
    public class Contract
    {
        [Key]
        public int ContractCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool IsActive { get; set; }
        /// <summary>
        /// Audit data comes from the shared CreateModify type and is not defined here.
        /// </summary>
        public CreateModify Audit { get; set; }
    }
}
