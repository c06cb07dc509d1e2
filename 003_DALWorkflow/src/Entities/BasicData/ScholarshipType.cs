/*
 * Entity mapping WF_ScholarshipType. Only its integer key is mapped.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.BasicData
{
    [Table("WF_ScholarshipType")]
    public class ScholarshipType
    {
        [Key]
        public int ScholarshipTypeCode { get; set; }
    }
}
