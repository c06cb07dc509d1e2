/*
 * Declares the social care request contract: a paged grid query, asynchronous reads by id and
 * details, a synchronous read without signatures, removal and saving. It also has an employee data
 * lookup keyed by social care type and year.
 */
using BLL.Workflow._IAppServices.General;
using Models.Workflow;
using Models.Workflow.FinancialRequests.Dto;
using DALTATO.ExtensionMethods.Paging;
using System.Threading.Tasks;

namespace BLL.Workflow._IAppServices.FinancialRequests
{
    public interface ISocialCareRequestAppService : ILogData, ISendMailData
    {
        PagingResult<SocialCareRequestOutPutGridDto> GetAll(RequestSearchDto search);
        Task<WfSocialCareRequestOutPutDto> GetById(int id);
        Task<WfSocialCareRequestOutPutDto> GetDetails(int id);
        /// <summary>
        /// masterRequestCode is nullable, so this lookup can be called before any request exists.
        /// </summary>
        SocialCareEmpCheckDataDto GetEmpDataBySocialCareTypeCode(int employeeCode, int socialCareTypeCode, int? masterRequestCode, int year);
        WfMasterRequestDto GetWithOutSigById(int id);
        Task<int> Remove(int id, int actionBy);
        /// <summary>
        /// Callers may omit id, in which case 0 is passed.
        /// </summary>
        Task SaveSocialCareRequest(WfSocialCareRequestSaveDto masterRequestDto, long id = 0);
    }
}
