/*
 * One signer's entry on a master request: user and optional user type, step, turn, approval, a
 * recommend-only flag, and the signature date, time and comments. It is the child side of
 * WfMasterRequest.WfMasterRequestsSignatures, joined by MasterRequestCode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities
{
    [Table("WF_MasterRequestsSignatures")]
    public class WfMasterRequestsSignature
    {
        [Key]
        public int MasterRequestSignatureCode { get; set; }
        public int MasterRequestCode { get; set; }
        public int UserCode { get; set; }
        public int? UserTypeCode { get; set; }
        public int StepNumber { get; set; }
        public byte Turn { get; set; }
        public byte Approved { get; set; }
        public bool IsRecommandOnly { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string SignatureTime { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureComment { get; set; }

        [ForeignKey(nameof(MasterRequestCode))]
        public virtual WfMasterRequest MasterRequestCodeNavigation { get; set; }
        public string InverseComment { get; set; }
        /// <summary>
        /// ChangedBy, ChangeDate and OldUserCode are nullable plain values with no navigations, and
        /// the entity does not require them to be set together.
        /// </summary>
        public int? ChangedBy { get; set; }
        public DateTime? ChangeDate { get; set; }
        public int? OldUserCode { get; set; }
    }
}
