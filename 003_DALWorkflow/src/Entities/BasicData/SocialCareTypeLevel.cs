using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.BasicData
{
    /// <summary>
    /// What a social care type grants to employees of one level in a year: the due value and the
    /// most installments.
    /// </summary>
    [Table("WF_SocialCareTypeLevels")]
    public class SocialCareTypeLevel
    {
        [Key]
        public int SocialCareTypeLevelCode { get; set; }
        public int SocialCareTypeCode { get; set; }
        public byte? LevelCode { get; set; }
        public double DueValue { get; set; }
        public int MaxInstallmentsCount { get; set; }
    }
}
