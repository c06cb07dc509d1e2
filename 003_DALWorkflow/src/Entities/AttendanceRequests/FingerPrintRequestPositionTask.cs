using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.AttendanceRequests
{
    /// <summary>
    /// A position task done in the project that a fingerprint request records.
    /// </summary>
    public class FingerPrintRequestPositionTask
    {
        [Key]
        public long FingerPrintRequestPositionTaskId { get; set; }
        public long FingerPrintRequestId { get; set; }
        public int PositionTasksCode { get; set; }

        [ForeignKey(nameof(FingerPrintRequestId))]
        public virtual FingerPrintRequest FingerPrintRequest { get; set; }
    }
}
