/*
 * Maps an employee task: its date, notes, subject, employee, category, audit data and attached
 * files.
 */
using SharedKernel.Global.Entities;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DAL.Workflow.Entities.General
{
    public class Task
    {
        [Key]
        public int TaskCode { get; set; }
        public DateTime Date { get; set; }
        public string Nots { get; set; }
        public string Supject { get; set; }
        public int EmployeeCode { get; set; }
        public int CategoryTaskCode { get; set; }
        /// <summary>
        /// No attribute names this foreign key. CategoryTaskCode matches the key name of
        /// CategoryTask, and files link back through TaskCode.
        /// </summary>
        public virtual CategoryTask CategoryTaskCodeNavigation { get; set; }
        public virtual ICollection<TaskFile> TaskFiles { get; set; } = new HashSet<TaskFile>();
        public CreateModify Audit { get; set; }
    }
}
