/*
 * Maps rows of the WifiNetwork table, each with an int key, a name and a flag marking it active.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities
{
    [Table("WifiNetwork")]
    public class WifiNetwork
    {
        [Key]
        public int WifiNetworkCode { get; set; }
        public string Name { get; set; }
        public bool IsActive { get; set; }
    }
}
