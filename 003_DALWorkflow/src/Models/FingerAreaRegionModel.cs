/*
 * A region that finger areas refer to through FingerAreaRegionCode, identified by code with
 * English and Arabic names.
 */
using System;
using System.Collections.Generic;

namespace DAL.Workflow.Models
{
    public class FingerAreaRegionModel
    {
        public int FingerAreaRegionCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
