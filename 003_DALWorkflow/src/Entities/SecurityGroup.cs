/*
 * Holds a security group's name and Arabic name. It has no Table attribute, so its table follows
 * the context's conventions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DAL.Workflow.Entities
{
    public class SecurityGroup
    {
        [Key]
        public int SecurityGroupCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
