/*
 * Declares a non-generic repository interface with no members at all.
 */
namespace DAL.Workflow.IRepositories.Academic
{
    public interface IAcademicCommitteeRepo
    {
    }
}
