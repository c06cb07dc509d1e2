/*
 * Records one file name attached to a task, linked through TaskCode to the task navigation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DAL.Workflow.Entities.General
{
    public class TaskFile
    {
        [Key]
        public int TaskFileCode { get; set; }
        public string FileName { get; set; }
        public int TaskCode { get; set; }
        public virtual Task TaskCodeNavigation { get; set; }
    }
}
