/*
 * Declares a repository interface whose body holds no members.
 */
namespace DAL.Workflow.IRepositories.ClientRequests
{
    public interface IClientTransferRequestRepo
    {
    }
}
