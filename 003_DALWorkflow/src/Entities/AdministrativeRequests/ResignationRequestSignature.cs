/*
 * Maps WF_ResignationRequestSignatures, one row per signer step on a resignation request. Each row
 * serves as an ISignatureStep and carries its status, signature date, time and comments.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.AdministrativeRequests
{
    [Table("WF_ResignationRequestSignatures")]
    public class ResignationRequestSignature : ISignatureStep
    {
        [Key]
        public int ResignationRequestSignatureCode { get; set; }
        public int ResignationRequestCode { get; set; }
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
        /// InverseProperty ties this link to ResignationRequest.ResignationRequestSignatures, so EF
        /// Core treats both ends as one relationship.
        /// </summary>
        [ForeignKey("ResignationRequestCode")]
        [InverseProperty("ResignationRequestSignatures")]
        public virtual ResignationRequest ResignationRequestNavigation { get; set; }
        [ForeignKey("UserCode")]
        public virtual SecurityUser SecurityUserNavigation { get; set; }
        [ForeignKey("Approved")]
        public virtual WfRequestStatus WFRequestStatusNavigation { get; set; }
    }
}
