/*
 * Declares an empty generic repository interface; callers gain no members from it.
 */
namespace DAL.Workflow.IRepositories.Academic
{
    public interface IAcademicCurricularActivityCategoryRepo<TAcademicCurricularActivityCategory>
    {
    }
}
