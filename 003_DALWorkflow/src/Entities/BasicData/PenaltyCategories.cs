/*
 * Lookup entity for penalty categories, with English and Arabic names. BonusTypePenalty refers to
 * these rows by PenaltyCategoryCode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.BasicData
{
    [Table("PenaltyCategories")]
    public class PenaltyCategories
    {
        [Key]
        public int PenaltyCategoryCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
