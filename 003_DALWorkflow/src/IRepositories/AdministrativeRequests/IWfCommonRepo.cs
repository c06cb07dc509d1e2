using System;
using System.Collections.Generic;
using System.Net.Mail;
using DAL.Workflow.Entities;

namespace DAL.Workflow.IRepositories.AdministrativeRequests
{
    public interface IWfCommonRepo
    {
        /// <summary>
        /// The template of the type; among several, the one for the given level, request type, sub
        /// type and main type wins over a general one (null column). Null when none exists.
        /// </summary>
        WfEmailTemplate GetEmailTemplate(int emailTemplateTypeCode, int? levelCode = null, int? requestTypeCode = null, int subTypeCode = 0, int mainType = 0);
        /// <summary>
        /// The mail addresses (employee mail, employee name) of the given users; users without a
        /// mail address are left out.
        /// </summary>
        List<MailAddress> GetToMailingList(List<int> userCodes);
        WfRequestType GetRequestType(int requestTypeId);
        List<Position> GetAllPositions();
        void AddRequestsFiles(List<RequestsFile> requestsFiles);
        void RemoveOldRequestsFiles(double id, int requestTypeCode);
        List<RequestsFile> GetRequestsFiles(double id, int requestTypeCode);
        /// <summary>
        /// Same as GetRequestsFiles, read from the given branch's database (0: the current one).
        /// </summary>
        List<RequestsFile> GetRequestsFileNavigation(double id, int requestTypeCode, int branchId);
        /// <summary>
        /// The employees who delegated (a delegation running today) to the user's employee.
        /// </summary>
        List<Employee> GetEmployeesFullOptionByUserCode(int userCode);
        /// <summary>
        /// The codes of GetEmployeesFullOptionByUserCode.
        /// </summary>
        List<int> GetEmployeeCodesFullOptionByUserCode(int userCode);
        List<Position> GetPositionByCods(List<string> positionCodes);
        List<WfRequestStatus> GetAllRequestStatus();
        WfEmailTemplate GetEmailTemplateByCode(int emailTemplateCode);
        /// <summary>
        /// The mobile template of the notification type; the one of the request type (and sub type)
        /// wins over a general one (null column). Null when none exists.
        /// </summary>
        MobileNotificationTemplate GetTemplateByNotificationTypeForRequest(int notificationTemplateCode, int requestTypeCode, int subTypeCode = 0);
        bool CheckSignatureRefusedComentMandatory(int requestTypeId);
        bool CheckSignatureApprovedComentMandatory(int requestTypeId);
        /// <summary>
        /// Whether one of the user's security groups holds the privilege (function) code.
        /// </summary>
        bool CheckAuthorization(int userCode, int privilegeCode);
        List<int> GetUserPrivileges(int userCode);
        /// <summary>
        /// Checks the request date (fromDate) against the submit limits of the request type, as of
        /// toDate: too late gives dateRestricted (the last day it could be submitted), too early
        /// gives beforeDate (the earliest request date allowed).
        /// </summary>
        bool RequestDateIsValid(DateTime fromDate, DateTime toDate, int requestTypeId, out DateTime? dateRestricted, out DateTime? beforeDate);
        /// <summary>
        /// Whether the user may file requests for all the given employees: the user's own employee,
        /// employees who delegated to the user, and employees of the user's section; a user linked
        /// to no employee and no section may file for anyone.
        /// </summary>
        bool CheckEmployeePrivilageRequest(int userCode, List<int> employeeCodes, string countryCode, int requestCategory);
        /// <summary>
        /// The year and month of the last monthly effect closing (the closing date of the monthly
        /// effect request type); 0 when it was never closed.
        /// </summary>
        int GetClosingYear();
        int GetClosingMonth(int closingYear);
        Entities.Helpdesk.AppModule GetAppModuleById(int appModuleCode);
    }
}
