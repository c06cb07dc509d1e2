/*
 * Join row linking a request type to a sub-contract group, with its own code.
 */
using System;
using System.Collections.Generic;

namespace Models.Workflow
{
    public class WFRequestTypeSubContractGroupDto
    {
        public int RequestTypeSubContractGroupCode { get; set; }
        public int RequestTypeId { get; set; }
        public int SubContractGroupCode { get; set; }
    }
}
