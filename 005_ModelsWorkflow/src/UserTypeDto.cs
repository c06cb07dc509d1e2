namespace Models.Workflow
{
    public class UserTypeDto
    {
    }
}
