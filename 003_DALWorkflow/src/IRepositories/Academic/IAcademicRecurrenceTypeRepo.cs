/*
 * Empty generic repository interface whose single type parameter no member uses.
 */
namespace DAL.Workflow.IRepositories.Academic
{
    public interface IAcademicRecurrenceTypeRepo<TAcademicRecurrenceType>
    {
    }
}
