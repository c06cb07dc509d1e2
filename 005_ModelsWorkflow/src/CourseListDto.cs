namespace Models.Workflow
{
    /// <summary>
    /// A course of the employee.
    /// </summary>
    public class CourseListDto
    {
        public int CourseCode { get; set; }
    }
}
