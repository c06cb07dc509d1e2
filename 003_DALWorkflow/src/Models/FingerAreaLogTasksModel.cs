/*
 * Links a finger-area log id to one position task code.
 */
using System;
using System.Collections.Generic;

namespace DAL.Workflow.Models
{
    public class FingerAreaLogTasksModel
    {
        public int FingerAreaLogId { get; set; }
        public int PositionTasksCode { get; set; }
    }
}
