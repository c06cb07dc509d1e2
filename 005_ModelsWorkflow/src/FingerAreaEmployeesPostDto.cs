/*
 * Assigns one employee to several finger areas at once, with one tracking flag shared by all of
 * them.
 */
using System.Collections.Generic;

namespace Models.Workflow
{
    public class FingerAreaEmployeesPostDto
    {
        public int EmployeeCode { get; set; }
        public List<int> FingerAreaCodes { get; set; }
        public bool IsTracking { get; set; }
    }
}
