/*
 * Declares training course requests: a paged grid search, three loads returning
 * WfMasterRequestDto, synchronous add and edit, asynchronous remove with the acting user, and a
 * course list for one employee.
 */
using Models.Workflow;
using DALTATO.ExtensionMethods.Paging;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BLL.Workflow._IAppServices
{
    public interface ITrainingCourseRequestAppService : ILogData, ISendMailData
    {
        PagingResult<TrainingCourseRequestGridDto> GetAll(RequestSearchDto search);

        WfMasterRequestDto GetById(int id);

        WfMasterRequestDto GetDetails(int id);

        WfMasterRequestDto GetWithOutSigById(int id);

        int Add(WfMasterRequestDto dto);

        int Edit(WfMasterRequestDto dto);
        Task<int> Remove(int id, int actionBy);
        List<CourseListDto> GetCourseList(int employeeCode);
    }
}
