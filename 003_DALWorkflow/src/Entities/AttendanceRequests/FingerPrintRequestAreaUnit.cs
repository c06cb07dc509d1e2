using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.AttendanceRequests
{
    /// <summary>
    /// A finger area unit of the project that a fingerprint request records.
    /// </summary>
    public class FingerPrintRequestAreaUnit
    {
        [Key]
        public long FingerPrintRequestAreaUnitId { get; set; }
        public long FingerPrintRequestId { get; set; }
        public int FingerAreaUnitCode { get; set; }

        [ForeignKey(nameof(FingerPrintRequestId))]
        public virtual FingerPrintRequest FingerPrintRequest { get; set; }
    }
}
