/*
 * Declares EmployeeInfoDto as a class with no members.
 */
namespace Models.Workflow.Models
{
    public class EmployeeInfoDto
    {
    }
}
