namespace Models.Workflow
{
    public class TrainingCourseRequestGridDto
    {
    }
}
