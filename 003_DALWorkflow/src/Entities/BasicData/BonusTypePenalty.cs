/*
 * Link row in WF_BonusTypePenalty pairing a bonus type code with a penalty category code. It holds
 * plain integers and has no navigations.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.BasicData
{
    [Table("WF_BonusTypePenalty")]
    public class BonusTypePenalty
    {
        [Key]
        public int BonusTypePenaltyCode { get; set; }
        public int BonusTypeCode { get; set; }
        public int PenaltyCategoryCode { get; set; }
    }
}
