/*
 * Grid row for an organization-structure entry and its replacement employee, whose code may be
 * null.
 */
namespace Models.Workflow
{
    public class ReplacementOrganizationStructureGridDto
    {
        public string OrganizationStructureCode { get; set; }
        public int OrganizationStructureTypeCode { get; set; }
        public string OrganizationStructureName { get; set; }
        public int? ReplacementEmployeeCode { get; set; }
        public string ReplacementEmployeeName { get; set; }
    }
}
