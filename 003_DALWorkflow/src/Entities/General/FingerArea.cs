/*
 * Maps a finger area: its names, an optional region code, an active flag, a serial number, and the
 * coordinate points that belong to it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.General
{
    [Table("FingerArea")]
    public class FingerArea
    {
        [Key]
        public int FingerAreaCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public int? FingerAreaRegionCode { get; set; }
        public bool IsActive { get; set; }
        public int SerialNo { get; set; }
        /// <summary>
        /// Names FingerAreaPoint.FingerAreaCode as the column that joins each point to this area.
        /// </summary>
        [ForeignKey("FingerAreaCode")]
        public virtual ICollection<FingerAreaPoint> FingerAreaPoints { get; set; } = new HashSet<FingerAreaPoint>();
    }
}
