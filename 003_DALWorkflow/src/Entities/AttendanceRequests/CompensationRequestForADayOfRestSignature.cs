/*
 * Entity for one signature step on a compensation day request, stored in
 * WF_CompensationRequestForADayOfRestSignatures and exposed through ISignatureStep. Its rows make
 * up CompensationDayOfRequest's signature collection, matched by CompensationRequestCode. Its
 * column names (UserCode, Approved) line up with the interface directly, so no explicit mapping
 * member is needed.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.AttendanceRequests
{
    [Table("WF_CompensationRequestForADayOfRestSignatures")]
    public class CompensationRequestForADayOfRestSignature : ISignatureStep
    {
        [Key]
        public long CompensationRequestSignatureCode { get; set; }
        public long CompensationRequestCode { get; set; }
        public int UserCode { get; set; }
        public int StepNumber { get; set; }
        public byte Turn { get; set; }
        /// <summary>
        /// A status code, not a boolean: it is the foreign key into WfRequestStatus.
        /// </summary>
        public byte Approved { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string SignatureTime { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureComment { get; set; }
        public string SignatureCommentInverse { get; set; }
        /// <summary>
        /// EF links this navigation to the request's signature collection by their matching types.
        /// </summary>
        [ForeignKey("CompensationRequestCode")]
        public virtual CompensationDayOfRequest CompensationRequestForAdayOfRest { get; set; }
        [ForeignKey("UserCode")]
        public virtual SecurityUser UserCodeNavigation { get; set; }
        [ForeignKey("Approved")]
        public virtual WfRequestStatus WfRequestStatus { get; set; }
    }
}
