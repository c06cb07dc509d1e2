/*
 * Data contract for finger areas used in attendance. It covers area definitions with their points,
 * employees, units and projects, and check-point logs written with the acting user's id. It also
 * handles project log-in and log-out records, registered mobile devices, and region lookups.
 * Earlier members work through model types and later members through the FingerArea entities
 * directly. Several writes return a bool or int result instead of void.
 */
using DAL.Workflow.Entities.General;
using DAL.Workflow.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.IRepositories
{
    public interface IFingerAreaRepo : IDisposable
    {
        List<FingerAreaModel> GetFingerArea();
        /// <summary>
        /// Single and batch edits of check-point logs, each taking the acting user's id and
        /// returning a bool.
        /// </summary>
        bool EditFingerAreaCheckPointLogModel(int actionBy, FingerAreaCheckPointLogModel model);
        bool EditFingerAreaCheckPointLogList(int actionBy, List<FingerAreaCheckPointLogModel> model);

        /// <summary>
        /// Returns an int; whether attendance is by project is passed in by the caller.
        /// </summary>
        int AddFingerAreaCheckPointLogModel(FingerAreaCheckPointLogModel model, int actionBy, bool userAttendanceByProject);
        List<EmployeeFingerAreaPointgModel> GetEmployeeFingerAreaPoint(EmployeeFingerAreaPointSearchDto search);
        List<EmployeeFingerAreaPointgModel> GetEmployeeFingerPrintOutSideArea(RequestSearchModel search);
        List<int?> EmployeeFingerArea(int employeeCode);
        MobileDeviceModel GetMobileDeviceBySecurityUserCode(int securityUserCode);
        void SaveMobileDeviceId(MobileDeviceModel mobileDevice);
        /// <summary>
        /// Checks a device id only. MobileDeviceSecuirtyUserCode gives the security user code
        /// linked to a device id.
        /// </summary>
        bool MobileDeviceIsExist(string deviceId);
        FingerAreaModel GetFingerAreaWithProjects(int fingerAreaCode);
        List<FingerAreaUnitModel> GetFingerAreaUnitByProjects(List<int> lstProjectCode);
        List<FingerAreaUnitModel> GetFingerAreaUnitByProjectCode(int fingerAreaProjectCode);
        bool SaveFingerAreaLogInProjects(FingerAreaLogsModel fingerAreaLogs, int actionBy);
        /// <summary>
        /// Both the employee code and the date are nullable.
        /// </summary>
        List<FingerAreaLogsReturnLogInModel> GetFingerAreaLogInDuringDay(int? employeeCode, DateTime? Date);
        /// <summary>
        /// Links a log-in record to its logout id and returns a bool.
        /// </summary>
        bool UpdateFingerAreaLogout(int fingerAreaLogId, int logoutId);
        /// <summary>
        /// Takes only the log id and returns nothing, so any result must be read back separately.
        /// </summary>
        void UpdateCostSplitHours(int fingerAreaLogId);

        int? GetFingerAreaCode(int fingerAreaCheckPointLogCode);
        void AddEmployeeToFingerArea(int EmployeeCode, int FingerAreaCode);
        void updateFingerReaCodeInFingerAreaCheckPointLogs(FingerAreaCustomeDataModel model);
        /// <summary>
        /// Returns a nullable int from a log-in id.
        /// </summary>
        int? AddFingerAreaProjectLogIn(int loginId);
        /// <summary>
        /// Returns a nullable int for one employee on a given date.
        /// </summary>
        int? EmpHaveFingerPrintInNotClosed(int employeeCode, DateTime srchDate);

        int MobileDeviceSecuirtyUserCode(string deviceId);
        List<FingerAreaRegionModel> GetFingerAreaRegion();
        List<FingerAreaModel> GetFingerAreaByRegion(int fingerAreaRegionCode);
        List<FingerAreaModel> GetFingerAreaWithPointLst();
        List<FingerAreaProjectModel> GetFingerAreaProjectsByFingerAreaCode(int fingerAreaCode);
        /// <summary>
        /// function Delete Record in finger area checkpoint log
        /// </summary>
        int DeleteFingerAreaCheckPointLog(int fingerAreaLogId);

        /// <summary>
        /// Members from here work on FingerArea, FingerAreaPoint and FingerAreaEmployee entities
        /// directly rather than the model types above.
        /// </summary>
        IQueryable<FingerArea> GetAllQueryable();
        FingerArea GetById(int id);
        IQueryable<FingerAreaEmployee> GetFingerAreaEmployeeByFingerAreaCode(int id);
        void AddFingerArea(FingerArea entity);
        void AddFingerAreaPointsRange(ICollection<FingerAreaPoint> entity);
        IQueryable<FingerAreaEmployee> GetAllFingerAreaEmployeeQueryable();
        void RemoveFingerAreaEmployeeRange(ICollection<FingerAreaEmployee> entity);
        void EditFingerArea(FingerArea entity);
        void RemoveFingerAreaPointsRange(ICollection<FingerAreaPoint> entity);
        void RemoveFingerArea(FingerArea entity);
        List<FingerArea> GetAllActiveArea();
        void AddFingerAreaEmployeeRange(ICollection<FingerAreaEmployee> entity);
        void AddFingerAreaEmployee(FingerAreaEmployee entity);
        int GetLastSerialNo();
        /// <summary>
        /// Returns an IQueryable of employee links, so filters are added by the caller before it
        /// runs.
        /// </summary>
        IQueryable<FingerAreaEmployee> GetAllTrackingQueryable();
    }
}
