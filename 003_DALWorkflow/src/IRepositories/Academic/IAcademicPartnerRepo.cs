/*
 * Declares a generic repository interface with no members in its body.
 */
namespace DAL.Workflow.IRepositories.Academic
{
    public interface IAcademicPartnerRepo<TAcademicPartner>
    {
    }
}
