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
    }
}
