/*
 * One employee with a list of finger area codes and an IsTracking flag; the list is null unless
 * assigned.
 */
using System.Collections.Generic;

namespace Models.Workflow
{
    public class EmployeeFingerAreaDto
    {
        public int EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        public string PositionCode { get; set; }
        public List<int> FingerAreaCodes { get; set; }
        public bool IsTracking { get; set; }
    }
}
