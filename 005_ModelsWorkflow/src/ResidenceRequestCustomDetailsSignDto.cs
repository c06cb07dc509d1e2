/*
 * Groups the data needed to sign a residence request. It holds the employee, the request, the
 * previous signature files, the fees, and flags for whether a comment is required on refusal or on
 * approval.
 */
using Models.Workflow.BasicData.Dto;
using Models.Workflow.Models;
using System.Collections.Generic;

namespace Models.Workflow
{
   public class ResidenceRequestCustomDetailsSignDto
    {
        public EmployeeInfoDto EmployeeInfo { get; set; }
        public WfMasterRequestDto RequestDetails { get; set; }
        public bool SignatureRefusedComentMandatory { get; set; }
        public bool SignatureApprovedCommentMandatory { get; set; }
        public List<WfMasterRequestsSignatureFilesDto> PreviousMasterRequestsSignatureFiles { get; set; }
        public List<TypeResidencyFeesDto> ResidencyFees { get; set; }
    }
}
