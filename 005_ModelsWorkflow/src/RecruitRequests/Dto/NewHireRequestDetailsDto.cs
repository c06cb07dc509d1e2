using System.Collections.Generic;

namespace Models.Workflow.RecruitRequests.Dto
{
    public class NewHireRequestDetailsDto
    {
        public NewHireRequestDto NewHireRequest { get; set; }
        public List<NewHireRequestSignatureDto> Signatures { get; set; }
        /// <summary>
        /// The acting user's signature that is at its turn, if any.
        /// </summary>
        public int? PendingSignatureCode { get; set; }
    }
}
