/*
 * Lookup entity for document kinds in WF_DocumentsTypes, holding names, an active flag and the
 * shared CreateModify audit data.
 */
using SharedKernel.Global.Entities;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.BasicData
{
    /// <summary>
    /// A kind of document kept for employees.
    /// </summary>
    [Table("WF_DocumentsTypes")]
    public class DocumentsType
    {
        [Key]
        public int DocumentsTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool IsActive { get; set; }
        public CreateModify Audit { get; set; }
    }
}
