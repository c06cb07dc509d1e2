/*
 * A branch-scoped signature on a master request: user, step, turn, approval, date and comment,
 * plus BranchId. It has no Table attribute or navigations, so its table follows the context's
 * conventions and its links are plain codes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DAL.Workflow.Entities
{
    public class WfBranchMasterRequestsSignature
    {
        [Key]
        public int MasterRequestSignatureCode { get; set; }
        public int MasterRequestCode { get; set; }
        public int UserCode { get; set; }
        public int StepNumber { get; set; }
        public byte Turn { get; set; }
        public byte Approved { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string SignatureComment { get; set; }
        public int BranchId { get; set; }
    }
}
