/*
 * Empty interface, so implementers supply no members.
 */
namespace BLL.Workflow._IAppServices.Academic
{
    public interface IAcademicResearchProfileAppService
    {
    }
}
