/*
 * Declares an empty DTO class with no members.
 */
namespace Models.Workflow
{
    public class WfRequestTypeOutDto
    {
    }
}
