/*
 * Describes a task category with English and Arabic names, an active flag, an optional
 * SubmitBeforTaskDate value and a display name.
 */
namespace Models.Workflow.General
{
    public class CategoryTaskDto
    {
        public int? CategoryTaskCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool IsActive { get; set; }
        public int? SubmitBeforTaskDate { get; set; }
        public string CategoryTaskName { get; set; }
    }
}
