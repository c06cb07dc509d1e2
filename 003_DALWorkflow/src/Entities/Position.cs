/*
 * Lookup row for a position, keyed by a string code, with names and a flag telling whether the
 * position needs a health certificate.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities
{
    [Table("Positions")]
    public class Position
    {
        [Key]
        public string PositionCode { get; set; }
        public string Name { get; set; }
        public string ArabicName { get; set; }
        public bool NeedHealthCertificate { get; set; }
    }
}
