/*
 * Join row that puts one finger area into one project, so an area can belong to many projects and
 * a project can hold many areas.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.General
{
    [Table("FingerAreaProjectDetails")]
    public class FingerAreaProjectDetail
    {
        [Key]
        public int FingerAreaProjectDetailCode { get; set; }
        public int FingerAreaProjectsCode { get; set; }
        public int FingerAreaCode { get; set; }
    }
}
