/*
 * Maps a region with names in two languages and the coordinate points that belong to it.
 * FingerArea rows may refer to it through their optional FingerAreaRegionCode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.General
{
    [Table("FingerAreaRegion")]
    public class FingerAreaRegion
    {
        [Key]
        public int FingerAreaRegionCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        [ForeignKey("FingerAreaRegionCode")]
        public virtual ICollection<FingerAreaRegionPoint> FingerAreaRegionPoints { get; set; } = new HashSet<FingerAreaRegionPoint>();
    }
}
