/*
 * Declares user type CRUD with a max-code query, plus reading and saving the disclaimer conditions
 * of one user type. GetAll and GetAllUserTypes both return UserTypeDto lists.
 */
using Models.Workflow;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices
{
    public interface IUserTypeAppService : ILogData
    {
        List<UserTypeDto> GetAll();

        UserTypeDto GetById(int id);

        int GetMaxCode();

        int Add(UserTypeDto model);

        int Edit(UserTypeDto model);

        int Delete(int id);

        List<UserTypeDisclaimerConditionDto> GetUserTypeDisclaimerCondition(int userTypeCode);

        void SaveUserTypeDisclaimerCondition(SaveUserTypeDisclaimerConditionDto dto);

        List<UserTypeDto> GetAllUserTypes();
    }
}
