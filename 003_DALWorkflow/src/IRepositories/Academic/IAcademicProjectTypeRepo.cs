/*
 * Declares an empty generic repository interface; no member takes the type parameter.
 */
namespace DAL.Workflow.IRepositories.Academic
{
    public interface IAcademicProjectTypeRepo<TAcademicProjectType>
    {
    }
}
