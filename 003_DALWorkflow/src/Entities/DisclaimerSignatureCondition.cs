/*
 * Entity mapping DisclaimerSignatureCondition. Only its integer key is mapped.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities
{
    [Table("DisclaimerSignatureCondition")]
    public class DisclaimerSignatureCondition
    {
        [Key]
        public int DisclaimerSignatureConditionCode { get; set; }
    }
}
