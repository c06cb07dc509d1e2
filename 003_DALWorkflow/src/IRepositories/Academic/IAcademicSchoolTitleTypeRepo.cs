/*
 * Declares an empty generic repository interface whose type parameter is unused.
 */
namespace DAL.Workflow.IRepositories.Academic
{
    public interface IAcademicSchoolTitleTypeRepo<TAcademicSchoolTitleType>
    {
    }
}
