/*
 * Describes a sub-contract group with names, a closed flag and an Mdt timestamp.
 */
using System;

namespace Models.Workflow
{
    public class SubContractGroupDto
    {
        public int SubContractGroupCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool? Closed { get; set; }
        public DateTime? Mdt { get; set; }
    }
}
