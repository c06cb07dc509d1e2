/*
 * Declares a repository interface with no members for callers.
 */
namespace DAL.Workflow.IRepositories.General
{
    public interface IGeneralTypeRepo
    {
    }
}
