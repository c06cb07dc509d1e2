/*
 * Declares an empty repository interface with no methods or properties.
 */
namespace DAL.Workflow.IRepositories.AdministrativeRequests
{
    public interface IIntroductionletterRequestRepo
    {
    }
}
