/*
 * Maps rows of WF_DisclaimerRequestSignatures, each recording who signs, at which step and turn,
 * and with what status, date and comments. Each row also serves the shared ISignatureStep
 * contract.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.AdministrativeRequests
{
    /// <summary>
    /// One step of the disclaimer (clearance) of a request: the request is named by its code and
    /// request type.
    /// </summary>
    [Table("WF_DisclaimerRequestSignatures")]
    public class DisclaimerRequestSignature : ISignatureStep
    {
        [Key]
        public long DisclaimerRequestSignatureId { get; set; }
        /// <summary>
        /// The request is identified only by the pair RequestCode and RequestTypeId; no navigation
        /// ties it to a single request table.
        /// </summary>
        public int RequestCode { get; set; }
        public int RequestTypeId { get; set; }
        public int UserId { get; set; }
        public int UserTypeId { get; set; }
        public int StepNumber { get; set; }
        public byte Turn { get; set; }
        public byte Approved { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string SignatureTime { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureComment { get; set; }
        public string SignatureCommentInverse { get; set; }
        [ForeignKey("UserId")]
        public virtual SecurityUser SecurityUserNavigation { get; set; }
        /// <summary>
        /// Approved is a byte status code that resolves through this foreign key to a
        /// WfRequestStatus row.
        /// </summary>
        [ForeignKey("Approved")]
        public virtual WfRequestStatus WFRequestStatusNavigation { get; set; }

        /// <summary>
        /// ISignatureStep exposes UserCode, so this explicit member maps it onto the UserId column.
        /// </summary>
        int ISignatureStep.UserCode => UserId;
    }
}
