namespace Models.Workflow
{
    public class CourseListDto
    {
    }
}
