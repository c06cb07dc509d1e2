/*
 * Bundles a new-hire request with the lookups used to edit it.
 */
namespace Models.Workflow.RecruitRequests.Dto
{
    public class NewHireRequestPrepareSaveDto
    {
        public NewHireRequestDto NewHireRequest { get; set; }
        public NewHireRequestLookupsDto Lookups { get; set; }
    }
}
