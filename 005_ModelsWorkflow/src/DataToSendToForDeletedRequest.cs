namespace Models.Workflow
{
    public class DataToSendToForDeletedRequest
    {
    }
}
