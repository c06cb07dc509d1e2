namespace Models.Workflow
{
    public class FingerAreaEmployeesPostDto
    {
    }
}
