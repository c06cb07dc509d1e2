/*
 * Holds the stored columns of one change day off signature: long ids, the signer, turn, approval,
 * and the date, time, Hijri date and comment.
 */
using System;

namespace Models.Workflow.AttendanceRequests.Dto
{
    /// <summary>
    /// One signature of a change day off request.
    /// </summary>
    public class ChangeDayoffRequestSignatureDto
    {
        public long ChangeDayoffRequestSignatureId { get; set; }
        public long ChangeDayoffRequestId { get; set; }
        /// <summary>
        /// Unlike ChangeDayoffRequestSignatureWithNavigationDto, this class has no StepNumber and
        /// no display or nested fields.
        /// </summary>
        public int UserId { get; set; }
        public byte Turn { get; set; }
        public byte Approved { get; set; }
        /// <summary>
        /// Nullable, with time and Hijri date as free text beside it.
        /// </summary>
        public DateTime? SignatureDate { get; set; }
        public string SignatureTime { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureComment { get; set; }
    }
}
