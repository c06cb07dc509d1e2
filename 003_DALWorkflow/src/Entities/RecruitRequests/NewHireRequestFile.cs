using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using DAL.Workflow.Entities.BasicData;

namespace DAL.Workflow.Entities.RecruitRequests
{
    /// <summary>
    /// The file given for one document type of a new hire request.
    /// </summary>
    [Table("WF_NewHireRequestFiles")]
    public class NewHireRequestFile
    {
        [Key]
        public int NewHireRequestFileCode { get; set; }
        public int NewHireRequestCode { get; set; }
        public int DocumentsTypeCode { get; set; }
        public string FileName { get; set; }

        [ForeignKey(nameof(DocumentsTypeCode))]
        public virtual DocumentsType DocumentsTypeCodeNavigation { get; set; }
    }
}
