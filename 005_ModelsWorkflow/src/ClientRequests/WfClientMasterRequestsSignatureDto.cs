/*
 * One signature step on a client master request: the signing user code, the step number, the turn
 * and approval bytes, and an optional signing date with a comment.
 */
using System;

namespace Models.Workflow.ClientRequests
{
    public class WfClientMasterRequestsSignatureDto
    {
        public int MasterRequestSignatureCode { get; set; }
        public int MasterRequestCode { get; set; }
        public int RequestTypeId { get; set; }
        public int UserCode { get; set; }
        public int StepNumber { get; set; }
        public byte Turn { get; set; }
        public byte Approved { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string SignatureComment { get; set; }
    }
}
