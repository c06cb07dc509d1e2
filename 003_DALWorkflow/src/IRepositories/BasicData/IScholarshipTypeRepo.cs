/*
 * Empty generic repository interface; no member uses its type parameter.
 */
namespace DAL.Workflow.IRepositories.BasicData
{
    public interface IScholarshipTypeRepo<TScholarshipType>
    {
    }
}
