/*
 * Links a finger-area log id to one finger-area unit code.
 */
using System;
using System.Collections.Generic;

namespace DAL.Workflow.Models
{
    public class FingerAreaLogUnitsModel
    {
        public int FingerAreaLogId { get; set; }
        public int FingerAreaUnitCode { get; set; }
    }
}
