/*
 * Declares health certificate requests: a paged grid search, three loads returning
 * WfMasterRequestDto, and asynchronous add, edit and remove. It also has health card employee and
 * position lookups, and carries both LogData and SendMailData.
 */
using Models.Workflow;
using DALTATO.ExtensionMethods.Paging;
using System.Collections.Generic;
using System.Threading.Tasks;
using Models.Workflow.BasicData.Dto;

namespace BLL.Workflow._IAppServices
{
    public interface IHealthCertificateRequestAppService : ILogData, ISendMailData
    {
        PagingResult<HealthCertificateRequestGridDto> GetAll(RequestSearchDto search);

        WfMasterRequestDto GetById(int id);

        Task<WfMasterRequestDto> GetDetails(int id);

        WfMasterRequestDto GetWithOutSigById(int id);

        /// <summary>
        /// Add and Edit share one save DTO type and return their int result through a Task.
        /// </summary>
        Task<int> Add(WfHealthCertificateRequestSaveDto dto);

        Task<int> Edit(WfHealthCertificateRequestSaveDto dto);

        Task<int> Remove(int id, int actionBy);
        List<EmployeeLookupDto> GethealthCertificateEmployeesByUserPosition(int actionBy, int healthCertificateTypeCode);
        Task<List<HealthCardEmployeesDto>> GetHealthCardEmployees(int actionBy, HealthCardEmployeesSerachDto search);
        HealthCardEmployeesDto GetHealthCardEmployee(int employeeCode);
        List<PositionDto> GetPositionsHealthCertificate();
    }
}
