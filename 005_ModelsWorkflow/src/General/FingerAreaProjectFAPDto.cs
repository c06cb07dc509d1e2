/*
 * Describes a finger area project in full: English and Arabic names, cost center code and name,
 * project code, active flag, the codes of its finger areas, and its units.
 */
using System.Collections.Generic;

namespace Models.Workflow.General
{
    public class FingerAreaProjectFAPDto
    {
        public int FingerAreaProjectsCode { get; set; }
        public string Name { get; set; }
        public string ArabicName { get; set; }
        public string CostCenterCode { get; set; }
        public string CostCenterName { get; set; }
        public string ProjectCode { get; set; }
        public bool IsActive { get; set; }
        public List<int> FingerAreaCodes { get; set; }
        public List<FingerAreaUnitDto> FingerAreaUnits { get; set; }
    }
}
