/*
 * Entity for DisclaimerCondition rows, holding just the key and the UserTypeDisclaimerCondition
 * rows that refer to each condition.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities
{
    [Table("DisclaimerCondition")]
    public class DisclaimerCondition
    {
        [Key]
        public int DisclaimerConditionCode { get; set; }
        public virtual ICollection<UserTypeDisclaimerCondition> UserTypeDisclaimerCondition { get; set; } = new HashSet<UserTypeDisclaimerCondition>();
    }
}
