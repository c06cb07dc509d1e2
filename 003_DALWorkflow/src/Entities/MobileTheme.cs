/*
 * Maps the MobileTheme table. Only its key column is mapped here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities
{
    [Table("MobileTheme")]
    public class MobileTheme
    {
        [Key]
        public int MobileThemeCode { get; set; }
    }
}
