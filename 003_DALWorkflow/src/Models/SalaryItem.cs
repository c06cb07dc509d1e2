using System;
using System.Collections.Generic;

namespace DAL.Workflow.Models
{
    public class SalaryItem
    {
        public int ItemCode { get; set; }
        public string ItemName { get; set; }
        public double Value { get; set; }
    }
}
