/*
 * Declares the RequestTrackerDto type, which has no members.
 */
namespace Models.Workflow
{
    public class RequestTrackerDto
    {
    }
}
