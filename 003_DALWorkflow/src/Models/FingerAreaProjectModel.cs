/*
 * A finger-area project: its numeric code, its English and Arabic names, and a separate project
 * code kept as a string.
 */
using System;
using System.Collections.Generic;

namespace DAL.Workflow.Models
{
    public class FingerAreaProjectModel
    {
        public int FingerAreaProjectsCode { get; set; }
        public string Name { get; set; }
        public string ArabicName { get; set; }
        public string ProjectCode { get; set; }
    }
}
