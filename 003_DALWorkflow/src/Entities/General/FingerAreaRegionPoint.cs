/*
 * Stores one latitude and longitude pair of a region, joined to it by FingerAreaRegionCode, the
 * column named on the region's collection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.General
{
    [Table("FingerAreaRegionPoint")]
    public class FingerAreaRegionPoint
    {
        [Key]
        public int FingerAreaRegionPointCode { get; set; }
        public int FingerAreaRegionCode { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}
