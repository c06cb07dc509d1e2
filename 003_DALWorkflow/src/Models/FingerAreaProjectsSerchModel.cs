/*
 * Search criteria for finger-area projects: a quick-search flag and text sit beside separate name,
 * Arabic name, cost-center and project-code fields, and the Status filter is optional.
 */
using System;
using System.Collections.Generic;

namespace DAL.Workflow.Models
{
    public class FingerAreaProjectsSerchModel
    {
        public bool IsQuickSearch { get; set; }
        public string SrchQuickSearch { get; set; }
        public string SrchName { get; set; }
        public string SrchArabicName { get; set; }
        public string SrchCostCenterCode { get; set; }
        public string SrchProjectCode { get; set; }
        public int? Status { get; set; }
    }
}
