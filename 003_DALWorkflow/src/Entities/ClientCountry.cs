using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities
{
    [Table("ClientCountry")]
    public class ClientCountry
    {
        [Key]
        public int ClientCountryCode { get; set; }
    }
}
