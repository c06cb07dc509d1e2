/*
 * Maps one signature step of a loan request: who signs, the step and turn, the approval status
 * byte, and the signature's date, time and comments. It also presents itself through
 * ISignatureStep, exposing UserId as UserCode and narrowing Turn to a byte, so code written
 * against that interface can read and set these steps.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.FinancialRequests
{
    [Table("WF_LoanRequestSignature")]
    public class LoanRequestSignature : ISignatureStep
    {
        [Key]
        public long LoanRequestSignatureId { get; set; }
        public long LoanRequestId { get; set; }
        public int UserId { get; set; }
        public int? UserTypeCode { get; set; }
        public int StepNumber { get; set; }
        public int Turn { get; set; }
        public byte Approved { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string SignatureTime { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureComment { get; set; }
        public string SignatureCommentInverse { get; set; }

        [ForeignKey(nameof(LoanRequestId))]
        public virtual LoanRequest LoanRequestCodeNavigation { get; set; }
        [ForeignKey(nameof(UserId))]
        public virtual SecurityUser UserCodeNavigation { get; set; }
        [ForeignKey(nameof(Approved))]
        public virtual WfRequestStatus WfRequestStatus { get; set; }

        int ISignatureStep.UserCode => UserId;
        /// <summary>
        /// The cast keeps only the low byte, so Turn should stay within 0 to 255. In an unchecked
        /// context a stored 300 would read as 44. A set through the interface widens the byte back
        /// into the int.
        /// </summary>
        byte ISignatureStep.Turn { get => (byte)Turn; set => Turn = value; }
    }
}
