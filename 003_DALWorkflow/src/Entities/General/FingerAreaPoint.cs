/*
 * Stores one latitude and longitude pair of a finger area, joined to it by FingerAreaCode. Points
 * have no order column of their own.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.General
{
    [Table("FingerAreaPoint")]
    public class FingerAreaPoint
    {
        [Key]
        public int FingerAreaPointCode { get; set; }
        public int FingerAreaCode { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}
