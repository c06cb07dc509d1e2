/*
 * Empty generic repository interface whose type parameter appears in no member.
 */
namespace DAL.Workflow.IRepositories.Academic
{
    public interface IAcademicProfDevCommunityServiceStatusRepo<TAcademicProfDevCommunityServiceStatus>
    {
    }
}
