/*
 * A finger area with English and Arabic names, an optional region code, an active flag and a
 * serial number. It also carries its points as FingerAreaPoint entities and its projects as
 * FingerAreaProjectModel items.
 */
using System;
using DAL.Workflow.Entities.General;
using System.Collections.Generic;

namespace DAL.Workflow.Models
{
    public class FingerAreaModel
    {
        public int FingerAreaCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public int? FingerAreaRegionCode { get; set; }
        public bool IsActive { get; set; }
        public int SerialNo { get; set; }
        public List<FingerAreaPoint> FingerAreaPoints { get; set; }
        public List<FingerAreaProjectModel> FingerAreaProjects { get; set; }
    }
}
