/*
 * Declares a generic repository interface with an empty body and no members.
 */
namespace DAL.Workflow.IRepositories.Academic
{
    public interface IAcademicCommitteeTypeRepo<TAcademicCommitteeType>
    {
    }
}
