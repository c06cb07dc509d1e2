/*
 * Sponsor request contract built on WfMasterRequestDto, with paged GetAll, GetRequestsByType
 * filtered by a fund status code, three reads by id, and int-returning Add, Edit and Remove.
 */
using Models.Workflow;
using DALTATO.ExtensionMethods.Paging;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices.Academic
{
    public interface IAcademicSponserAppService : ILogData
    {
        PagingResult<WfMasterRequestDto> GetAll(RequestSearchDto search);
        PagingResult<WfMasterRequestDto> GetRequestsByType(RequestSearchDto search, int fundStatusCode);
        WfMasterRequestDto GetDetails(int id);
        WfMasterRequestDto GetById(int id);
        WfMasterRequestDto GetWithOutSigById(int id);
        /// <summary>
        /// Every implementation must assign the out mail address list before Add or Edit returns.
        /// </summary>
        int Add(WfMasterRequestDto model, out List<EmployeeDto> lstMailAddresses);
        int Edit(WfMasterRequestDto model, out List<EmployeeDto> lstMailAddresses);
        int Remove(int id);
    }
}
