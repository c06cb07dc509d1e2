/*
 * Two explicit values, DirectManager 1 and CurrentManager 2; 0 matches no member.
 */
namespace Models.Workflow.Enum
{
    public enum SignatoryEmployeeEnum
    {
        DirectManager = 1,
        CurrentManager = 2
    }
}
