/*
 * One salary line: the band code, the item name and its value as a double.
 */
using System;
using System.Collections.Generic;

namespace DAL.Workflow.Models
{
    public class SalaryItem
    {
        public int BandCode { get; set; }
        public string ItemName { get; set; }
        public double ItemValue { get; set; }
    }
}
