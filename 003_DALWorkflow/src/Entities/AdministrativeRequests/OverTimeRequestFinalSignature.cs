/*
 * Maps WF_OverTimeRequestFinalSignatures rows, each tying one user, at a given step and turn, to
 * an overtime request with an approval status.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.AdministrativeRequests
{
    /// <summary>
    /// A step of the final approval of an overtime request, after the department track.
    /// </summary>
    [Table("WF_OverTimeRequestFinalSignatures")]
    public class OverTimeRequestFinalSignature
    {
        [Key]
        public long OverTimeRequestFinalSignatureId { get; set; }
        public int OverTimeRequestId { get; set; }
        public int UserId { get; set; }
        public int UserTypeCode { get; set; }
        public int StepNumber { get; set; }
        /// <summary>
        /// Turn is an int here, while the other signature rows use byte, and this class does not
        /// implement ISignatureStep.
        /// </summary>
        public int Turn { get; set; }
        public byte Approved { get; set; }

        /// <summary>
        /// OverTimeRequest has two signature collections, so InverseProperty is needed to bind this
        /// link to OverTimeRequestFinalSignatures rather than to the other one.
        /// </summary>
        [ForeignKey("OverTimeRequestId")]
        [InverseProperty("OverTimeRequestFinalSignatures")]
        public virtual OverTimeRequest OverTimeRequestCodeNavigation { get; set; }
        [ForeignKey("UserId")]
        public virtual SecurityUser UserCodeNavigation { get; set; }
        [ForeignKey("Approved")]
        public virtual WfRequestStatus WfRequestStatus { get; set; }
    }
}
