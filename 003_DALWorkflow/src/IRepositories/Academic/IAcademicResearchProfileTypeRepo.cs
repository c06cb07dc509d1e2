/*
 * Generic repository interface with an empty body; nothing uses its type parameter.
 */
namespace DAL.Workflow.IRepositories.Academic
{
    public interface IAcademicResearchProfileTypeRepo<TAcademicResearchProfileType>
    {
    }
}
