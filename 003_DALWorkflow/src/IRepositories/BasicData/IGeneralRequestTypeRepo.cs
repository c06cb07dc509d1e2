/*
 * Declares a repository interface whose body declares no members.
 */
namespace DAL.Workflow.IRepositories.BasicData
{
    public interface IGeneralRequestTypeRepo
    {
    }
}
