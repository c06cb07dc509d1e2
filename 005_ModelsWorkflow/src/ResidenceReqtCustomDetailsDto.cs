/*
 * Groups the details shown for a residence request: the fee rows, the request itself and the
 * signature files from previous master requests.
 */
using Models.Workflow.BasicData.Dto;
using System.Collections.Generic;

namespace Models.Workflow
{
    public class ResidenceReqtCustomDetailsDto
    {
        public List<TypeResidencyFeesDto> ResidencyFees { get; set; }
        public WfMasterRequestOutPutDto RequestDetails { get; set; }
        public List<WfMasterRequestsSignatureFilesOutPutDto> PreviousMasterRequestsSignatureFiles { get; set; }
    }
}
