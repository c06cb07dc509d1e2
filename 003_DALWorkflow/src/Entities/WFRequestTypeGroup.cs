/*
 * Maps WF_RequestTypeGroups by its key alone, enough for WfRequestType.RequestTypeGroupCode to
 * reference it through a navigation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities
{
    [Table("WF_RequestTypeGroups")]
    public class WFRequestTypeGroup
    {
        [Key]
        public int RequestTypeGroupCode { get; set; }
    }
}
