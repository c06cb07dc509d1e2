/*
 * Declares finding the social care type level that applies to one employee.
 */
namespace DAL.Workflow.IRepositories.BasicData
{
    public interface ISocialCareTypeRepo
    {
        Entities.BasicData.SocialCareTypeLevel GetSocialCareTypeLevel(int socialCareTypeCode, int employeeCode);
    }
}
