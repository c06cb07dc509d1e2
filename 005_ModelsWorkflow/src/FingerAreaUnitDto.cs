/*
 * Describes one unit inside a finger area project, with its number and code.
 */
namespace Models.Workflow
{
    public class FingerAreaUnitDto
    {
        public int FingerAreaUnitCode { get; set; }
        public int FingerAreaProjectCode { get; set; }
        public string UnitNumber { get; set; }
        public string UnitCode { get; set; }
    }
}
