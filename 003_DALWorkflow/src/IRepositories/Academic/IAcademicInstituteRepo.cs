/*
 * Declares a generic repository interface whose body holds no members.
 */
namespace DAL.Workflow.IRepositories.Academic
{
    public interface IAcademicInstituteRepo<TAcademicInstitute>
    {
    }
}
