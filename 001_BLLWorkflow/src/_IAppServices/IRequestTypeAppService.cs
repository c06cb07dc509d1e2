/*
 * Declares the contract for request types: paged search, lookups by id with or without groups,
 * filtered lists, request settings, notification email setup and test sends, monthly closing
 * dates, and asynchronous save and removal. Several list methods take a bool or an id list as
 * their only filter, and the contract carries a LogData property.
 */
using Models.Workflow;
using System.Collections.Generic;
using System.Threading.Tasks;
using DALTATO.ExtensionMethods.Paging;
using DAL.Workflow.Models;

namespace BLL.Workflow._IAppServices
{
    public interface IRequestTypeAppService : ILogData
    {
        PagingResult<WfRequestTypeGridDto> GetAllSearch(RequestSearchDto search);

        Task<WfRequestTypeOutDto> GetByIdWithGroups(int id);

        Task<WfRequestTypeDto> GetById(int id);

        List<WfRequestTypeDto> GetRequestTypes();

        List<WfRequestTypeListDto> GetRequestTypesWithoutAcademic(bool requestHaveEmployee);

        List<WfRequestTypeListDto> GetRequestTypesAcademic();

        List<WfRequestsSettingsGridDto> RequestsSettings();
        int SaveRequestsSettings(List<WfRequestsSettingsGridDto> requestsSettings);
        Task<WFSendEmailSetupDto> SendNotificationEmailSetup(int requestTypeId);
        int SaveWFSendEmailSetup(WFSendEmailSetupDto model);
        Task<List<SubContractGroupDto>> GetSubContractGroups();
        Task<List<WFRequestTypeGroupDto>> GetRequestTypesGroupsAll();
        int TestSendEmailTo(WfRequestTypeEmailTestDto model);

        Task<List<WfRequestTypeDto>> GetAll();
        /// <summary>
        /// The id defaults to 0 when omitted, so one method serves calls with and without an id.
        /// </summary>
        Task<int> Save(WfRequestTypeDto model, int id = 0);
        Task<int> Remove(int id);
        Task<int> UpdateRequestType(WfRequestTypeIdAndIsMobileDto model);
        /// <summary>
        /// isAffectOnHR defaults to true, so a call with no argument applies the true filter.
        /// </summary>
        List<WfRequestTypeMonthlyCloseDto> GetRequestTypesByIsAffectOnHR(bool isAffectOnHR = true);
        int SaveRequestTypesClosingDate(List<WfRequestTypeMonthlyCloseDto> list);
        List<WfRequestTypeDto> GetAllRequestTypesForNotifications();
        List<WfRequestTypeDto> GetAcademicRequestHaveReportViewPrivilege(List<int> privilegeCodeList);
        int GetRequestTypeRepoPrint(int requestTypeId);
        string GetRequestTypeHint(int requestTypeId);
        /// <summary>
        /// These config lookups take a list of nullable ids, so null entries can appear in the
        /// input.
        /// </summary>
        List<WfRequestTypeDto> GetAcademicRequestsForConfig(List<int?> requestTypeIdz);
        List<WfRequestTypeDto> GetRequestTypeRelateDisclaimerRequests();
        List<WfRequestTypeDto> GetAllRequestsForConfig(List<int?> requestTypeIdz);
        List<WfRequestTypeListDto> GetSmartRequestTypes();
        List<WfRequestTypeDto> GetRequestTypesByMasterRequest(bool isMasterRequest);
    }
}
