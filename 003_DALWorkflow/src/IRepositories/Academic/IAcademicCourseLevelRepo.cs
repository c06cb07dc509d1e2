/*
 * Empty generic repository interface whose type parameter no member references.
 */
namespace DAL.Workflow.IRepositories.Academic
{
    public interface IAcademicCourseLevelRepo<TAcademicCourseLevel>
    {
    }
}
