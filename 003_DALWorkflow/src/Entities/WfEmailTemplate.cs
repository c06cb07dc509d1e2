using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities
{
    /// <summary>
    /// A mail (Subject, Body) and mobile (MessageTemplate) template of one template type,
    /// optionally for one employee level, request type, sub type and main type.
    /// </summary>
    [Table("WF_EmailTemplate")]
    public class WfEmailTemplate
    {
        [Key]
        public int EmailTemplateCode { get; set; }
        public int EmailTemplateTypeCode { get; set; }
        public int? LevelCode { get; set; }
        public int? RequestTypeCode { get; set; }
        public int? SubTypeCode { get; set; }
        public int? MainType { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string MessageTemplate { get; set; }
        public int? SubjectAppendCode { get; set; }
    }
}
