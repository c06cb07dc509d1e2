/*
 * Generic repository interface with no members; its type parameter is unused.
 */
namespace DAL.Workflow.IRepositories.Academic
{
    public interface IAcademicProgramTitleTypeRepo<TAcademicProgramTitleType>
    {
    }
}
