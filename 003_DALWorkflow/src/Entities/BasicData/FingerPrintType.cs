using System.ComponentModel.DataAnnotations;

namespace DAL.Workflow.Entities.BasicData
{
    /// <summary>
    /// A type of fingerprint request.
    /// </summary>
    public class FingerPrintType
    {
        [Key]
        public int FingerPrintTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
