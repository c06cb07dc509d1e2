/*
 * Maps WF_AirTicketRequestSignatures, one row per signer step on an air ticket request. Each row
 * serves as an ISignatureStep and carries its status, date, time and comments.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.AdministrativeRequests
{
    [Table("WF_AirTicketRequestSignatures")]
    public class WF_AirTicketRequestSignature : ISignatureStep
    {
        [Key]
        public int AirTicketRequestSignatureCode { get; set; }
        public int AirTicketRequestCode { get; set; }
        /// <summary>
        /// Because UserCode is a public int property, it implements ISignatureStep.UserCode
        /// directly.
        /// </summary>
        public int UserCode { get; set; }
        public int StepNumber { get; set; }
        public byte Turn { get; set; }
        public byte Approved { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string SignatureTime { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureComment { get; set; }
        public string SignatureCommentInverse { get; set; }
        /// <summary>
        /// No InverseProperty is set, so EF Core pairs this with WF_AirTicketRequestSignatures, the
        /// only navigation pair between the two types.
        /// </summary>
        [ForeignKey("AirTicketRequestCode")]
        public virtual WF_AirTicketRequest AirTicketRequestCodeNavigation { get; set; }
        [ForeignKey("UserCode")]
        public virtual SecurityUser UserCodeNavigation { get; set; }
        [ForeignKey("Approved")]
        public virtual WfRequestStatus WfRequestStatus { get; set; }
    }
}
