/*
 * Bundles a new-hire request with one single signature and a list of signatures.
 */
using System.Collections.Generic;

namespace Models.Workflow.RecruitRequests.Dto
{
    public class NewHireRequestSignaturePrepareSaveDto
    {
        public NewHireRequestDto NewHireRequest { get; set; }
        public NewHireRequestSignatureDto Signature { get; set; }
        public List<NewHireRequestSignatureDto> Signatures { get; set; }
    }
}
