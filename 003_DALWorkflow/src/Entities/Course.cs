/*
 * Entity mapping the Course table. Only the key and the employee code are mapped.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities
{
    [Table("Course")]
    public class Course
    {
        [Key]
        public int CourseCode { get; set; }
        public int EmployeeCode { get; set; }
    }
}
