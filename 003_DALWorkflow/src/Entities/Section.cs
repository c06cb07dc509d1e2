using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities
{
    [Table("Sections")]
    public class Section
    {
        [Key]
        public string SectionCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        /// <summary>
        /// The same column as Arabic_Name (the code reads it under both names).
        /// </summary>
        [NotMapped]
        public string ArabicName { get => Arabic_Name; set => Arabic_Name = value; }
        public string DivisionCode { get; set; }
        public string DepartmentCode { get; set; }
        public byte? LocationCode { get; set; }
    }
}
