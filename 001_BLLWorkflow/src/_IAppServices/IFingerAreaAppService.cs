/*
 * Declares the contract for finger areas: check-point logs, log-ins in projects, regions and
 * units, area definitions and the assignment of employees to areas. It does not extend ILogData,
 * so this contract carries no LogData property.
 */
using DAL.Workflow.Models;
using Models.Workflow;
using DALTATO.ExtensionMethods.Paging;
using System;
using System.Collections.Generic;
using System.Security;

namespace BLL.Workflow._IAppServices
{
    public interface IFingerAreaAppService
    {
        /// <summary>
        /// Adding a check-point log returns project detail rather than the new log, and it takes
        /// the acting user and date as arguments.
        /// </summary>
        FingerAreaProjectDetailDto AddFingerAreaCheckPointLog(FingerAreaCheckPointLogDto dto, int actionBy, DateTime actionDate);
        PagingResult<EmployeeFingerAreaPointDto> GetEmployeeFingerAreaPoint(EmployeeFingerAreaPointSearch search);
        PagingResult<EmployeeFingerAreaPointDto> GetEmployeeFingerPrintOutSideArea(RequestSearchModel search);
        /// <summary>
        /// Edits report success as a bool, and the list variant takes several logs in one call.
        /// </summary>
        bool EditFingerAreaCheckPointLog(FingerAreaCheckPointLogDto dto, int actionBy);
        bool EditFingerAreaCheckPointLogList(List<FingerAreaCheckPointLogDto> dto, int actionBy);
        bool SaveFingerAreaLogInProjects(FingerAreaLogInProjectDto dto, int actionBy);
        /// <summary>
        /// The employee and date filters are both nullable.
        /// </summary>
        List<FingerAreaLogsReturnLogInDto> GetFingerAreaLogInDuringDay(int? employeeCode, DateTime? Date);
        List<FingerAreaUnitDto> GetFingerAreaUnitByProjectCode(int fingerAreaProjectCode);
        /// <summary>
        /// Returns a nullable int, so callers must handle a null result.
        /// </summary>
        int? GetFingerAreaRegion(FingerAreaRegionDto fingerAreaRegion);
        void DeleteFingerAreaCheckPointLog(int fingerAreaLogId);

        bool CheckIsLogInFromWifiNetwork(string wifiNetworkName);

        List<FingerAreaModel> GetAll(FingerAreaProjectsSerchModel searchModel);
        FingerAreaModel GetById(int id);
        List<EmployeeDto> GetEmployeesIdZInAreaByFingerAreaId(int id);
        int AddFingerArea(FingerAreaModel model);
        int EditFingerArea(FingerAreaModel model);
        int DeleteFingerArea(int id);

        List<FingerAreaModel> GetAllActiveAreaWithCode();

        List<FingerAreaCodeAndShortNameDto> GetAllActiveAreaForLists();

        List<EmployeeDto> GetEmployeesFilteres(EmployeeSearchDto employeeSearch, string country);

        int SaveFingerAreaForEmployeeLst(List<FingerAreaEmployeeDto> fingerAreaEmployeeLst);

        List<EmployeeFingerAreaDto> GetEmployeesFilteresForEdit(EmployeeSearchDto employeeSearch);

        int EditFingerAreaForEmployeeLst(List<FingerAreaEmployeesPostDto> fingerAreaEmployeeLst);
        int AddFingerAreaList(List<FingerAreaModel> models);
        int GetLastSerialNo();
    }
}
