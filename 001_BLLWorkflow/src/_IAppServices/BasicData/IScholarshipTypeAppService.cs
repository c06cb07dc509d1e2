/*
 * Declares IScholarshipTypeAppService with no members, so any class satisfies it.
 */
namespace BLL.Workflow._IAppServices.BasicData
{
    public interface IScholarshipTypeAppService
    {
    }
}
