/*
 * Entity mapping CurrenciesRate. Only its integer key is mapped.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities
{
    [Table("CurrenciesRate")]
    public class CurrenciesRate
    {
        [Key]
        public int CurrenciesRateCode { get; set; }
    }
}
