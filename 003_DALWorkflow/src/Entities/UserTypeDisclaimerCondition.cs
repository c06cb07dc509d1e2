/*
 * Links a user type to a disclaimer condition. Without ForeignKey attributes, the context's
 * conventions or configuration pair the two navigations with their code properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DAL.Workflow.Entities
{
    public class UserTypeDisclaimerCondition
    {
        [Key]
        public int UserTypeDisclaimerConditionCode { get; set; }
        public int UserTypeCode { get; set; }
        public int DisclaimerConditionCode { get; set; }
        public virtual UserType UserType { get; set; }
        public virtual DisclaimerCondition DisclaimerCondition { get; set; }
    }
}
