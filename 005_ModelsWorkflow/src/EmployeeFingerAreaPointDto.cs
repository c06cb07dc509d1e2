/*
 * One check point log entry: the finger area and its name, the employee with English and Arabic
 * names and position code, and the CheckDateTime recorded.
 */
using System;

namespace Models.Workflow
{
    public class EmployeeFingerAreaPointDto
    {
        public int FingerAreaCode { get; set; }
        public int FingerAreaCheckPointLogCode { get; set; }
        public int EmployeeCode { get; set; }
        public DateTime CheckDateTime { get; set; }
        public string EmployeeNameEn { get; set; }
        public string EmployeeNameAr { get; set; }
        public string PositionCode { get; set; }
        public string FingerAreaName { get; set; }
    }
}
