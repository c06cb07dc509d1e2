/*
 * Key-value configuration entity in ConfigParameter. Rows are keyed by a string, grouped by
 * category and ordered by OrderNo.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities
{
    [Table("ConfigParameter")]
    public class ConfigParameter
    {
        [Key]
        public string ConfigKey { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        /// <summary>
        /// Values are stored as text, so readers must convert them to the type they need.
        /// </summary>
        public string ConfigValue { get; set; }
        public int ConfigCategoryCode { get; set; }
        public int OrderNo { get; set; }
    }
}
