/*
 * Lookup lists for editing a new-hire request: document types and keeping types.
 */
using System.Collections.Generic;
using Models.Workflow.BasicData.Dto;

namespace Models.Workflow.RecruitRequests.Dto
{
    public class NewHireRequestLookupsDto
    {
        public List<LookupDto> DocumentsTypes { get; set; }
        public List<LookupDto> KeepingTypes { get; set; }
    }
}
