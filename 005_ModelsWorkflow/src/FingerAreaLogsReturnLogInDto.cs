namespace Models.Workflow
{
    public class FingerAreaLogsReturnLogInDto
    {
    }
}
