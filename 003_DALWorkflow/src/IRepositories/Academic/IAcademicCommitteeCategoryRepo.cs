/*
 * Declares a generic repository interface that has no members yet declared.
 */
namespace DAL.Workflow.IRepositories.Academic
{
    public interface IAcademicCommitteeCategoryRepo<TAcademicCommitteeCategory>
    {
    }
}
