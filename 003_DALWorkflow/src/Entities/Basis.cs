/*
 * Lookup entity for the Basis table, keyed by BandCode, with names, an active flag and an optional
 * salary range.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities
{
    [Table("Basis")]
    public class Basis
    {
        [Key]
        public int BandCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        /// <summary>
        /// Either bound may be null, and nothing here checks that MinSalary is below MaxSalary.
        /// </summary>
        public double? MinSalary { get; set; }
        public double? MaxSalary { get; set; }
        public bool IsActive { get; set; }
    }
}
