/*
 * Search criteria made of a quick-search flag and its text, a name, and a nullable active filter.
 */
namespace Models.Workflow.BasicData.Dto
{
    public class BasisConfigurationSearchDto
    {
        public bool IsQuickSearch { get; set; }
        public string SrchQuickSearch { get; set; }
        public string SrchName { get; set; }
        public bool? SrchIsActive { get; set; }
    }
}
