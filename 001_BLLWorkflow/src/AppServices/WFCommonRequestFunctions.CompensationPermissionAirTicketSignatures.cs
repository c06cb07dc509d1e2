/*
 * Builds the signature (approval) history shown for four request kinds: compensation for a day of
 * rest, its final rest-day counterpart, permission, and air ticket reservation. Each method loads
 * the signature rows for one request id and maps them to DTOs with AutoMapper. It then fills
 * display fields on every DTO: the signer's image and image path, position name, the requesting
 * employee's code and name, the status name and id, and a user label. Two lookups per call set how
 * these fields are filled: the WFWorkedAzure config value picks the image source, and the
 * DisplayUserName column of WF_RequestType for that request type picks whose name labels the
 * signer. Text follows the current application language, using the Arabic fields for Arabic and
 * the other fields otherwise.
 */
using AutoMapper;
using BLL.Workflow.Helper;
using DAL.Workflow;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.Entities.AttendanceRequests;
using Models.Workflow.AdministrativeRequests.Dto;
using Models.Workflow.AttendanceRequests.Dto;
using Models.Workflow.Resource;
using DALTATO.Dapper;
using DALTATO.Exceptions;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using ConfigParameters = BLL.Workflow.Helper.SystemConfigParams;
using Requesttype = DAL.Workflow.RequestType;

namespace BLL.Workflow.AppServices
{
    public partial class WFCommonRequestFunctions
    {
        /// <summary>
        /// GetCompensationRequestsSignatures
        /// </summary>
        /// <param name="id">CompensationRequestCode</param>
        /// <returns>CompensationRequestSignatureDto</returns>
        public async Task<List<CompensationRequestForADayOfRestSignatureDto>> GetCompensationRequestsSignatures(long id)
        {
            // Rows come back with the navigation properties the loop reads directly: the request
            // with its employee, each signer's user record, and the status. Every row needs
            // UserCodeNavigation and WfRequestStatus set, since the loop dereferences both without
            // a null check.
            List<CompensationRequestForADayOfRestSignature> result = _unitOfWork.CompensationDayOfRequestSignatureRepo.GetCompensationRequestsSignatures(id);
            // The config value is read once per call and turned into the flag that sends every
            // signer's image to GetImagesUserAzure when true, or to GetImagePathUser when false.
            var IsAzureWorked = _unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ConfigParameters.WFWorkedAzure));
            var _isAzureWorked = Convert.ToBoolean(IsAzureWorked);
            // FirstOrDefault on a byte query yields 0 when WF_RequestType has no row for this
            // type. A missing row therefore behaves like DisplayUserName 0, which below means the
            // signer's employee name is shown.
            var displayUserName = DapperDataLayer.Query<byte>(ApplicationContext.ConnectionManager.BranchConnectionString, "SELECT DisplayUserName  " +
                       " FROM WF_RequestType " +
                       "WHERE RequestTypeId=" + (int)Requesttype.CompensationRequestForADayOfRest).FirstOrDefault();
            // All positions are loaded once here and searched in memory for each signer, so no
            // position query runs per row.
            List<Position> PositionList = _unitOfWork.WfCommenRepo.GetAllPositions();
            // The requesting employee is taken from the first signature row only, so every DTO
            // gets the same EmployeeName built from that row. On an empty list both values are
            // defaults and the loop has nothing to fill.
            var employeeCode = (from p in result select p.CompensationRequestForAdayOfRest.EmployeeId).FirstOrDefault();
            var employeeName = (from p in result select ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? p.CompensationRequestForAdayOfRest.EmployeeCodeNavigation.ArabicName : p.CompensationRequestForAdayOfRest.EmployeeCodeNavigation.Name).FirstOrDefault();
            List<CompensationRequestForADayOfRestSignatureDto> resultDto = _mapper.Map<List<CompensationRequestForADayOfRestSignatureDto>>(result);
            // Each DTO is completed in place through ForEachAsync, and resultDto itself is
            // returned, so the fields set in this block are what callers receive.
            await resultDto.ForEachAsync(async x =>
            {
                // Image, image path and position need the signer's employee record. A user with no
                // linked employee keeps whatever AutoMapper set for those fields.
                if (x.UserCodeNavigation.EmployeeCodeNavigation != null)
                {
                    string imagePath = string.Empty;
                    // The image key falls back to the numeric EmployeeCode when EmployeeGuide is
                    // null or empty; for example, an empty guide with code 1020 gives "1020". The
                    // Azure branch uses EmployeeCode in every case, never the guide.
                    var employeeGuid = string.IsNullOrEmpty(x.UserCodeNavigation.EmployeeCodeNavigation.EmployeeGuide) ? x.UserCodeNavigation.EmployeeCode.ToString() : x.UserCodeNavigation.EmployeeCodeNavigation.EmployeeGuide;
                    // Only GetImagePathUser writes imagePath, through its out parameter. On the
                    // Azure branch imagePath stays string.Empty, so ImagePath is empty whenever
                    // images come from Azure.
                    x.UserCodeNavigation.UserImage = _isAzureWorked == true ? await GetImagesUserAzure(x.UserCodeNavigation.EmployeeCode.ToString()) : GetImagePathUser(employeeGuid.ToString(), x.UserCodeNavigation.EmployeeCodeNavigation.Sex, out imagePath);
                    x.ImagePath = imagePath;
                    // A PositionCode absent from PositionList leaves PositionName null.
                    x.PositionName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? PositionList.Where(c => c.PositionCode == x.UserCodeNavigation.EmployeeCodeNavigation.PositionCode).FirstOrDefault()?.ArabicName : PositionList.Where(c => c.PositionCode == x.UserCodeNavigation.EmployeeCodeNavigation.PositionCode).FirstOrDefault()?.Name;
                }
                // The format is code, " _ ", then name; for example, code 1020 gives "1020 _ "
                // followed by the requester's name in the current language.
                x.EmployeeName = employeeCode + " _ " + employeeName;
                // ApprovalName is this signature step's status text in the current language, while
                // the next line copies the numeric status id cast to int.
                x.ApprovalName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? x.WfRequestStatus.RequestStatusName : x.WfRequestStatus.RequestStatusNameEn;
                x.RequestStatusId = (int)x.WfRequestStatus.RequestStatusId;
                // The label is the login UserName, " - ", then a display name. With
                // DisplayUserName 0 and a linked employee, the employee's name is used; otherwise
                // the user record's own name is used. For example, DisplayUserName 1 always shows
                // the user's own name.
                x.UserName = x.UserCodeNavigation.UserName + " - " + (ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? ((displayUserName == 0 && x.UserCodeNavigation.EmployeeCodeNavigation != null) ? x.UserCodeNavigation.EmployeeCodeNavigation.Arabic_Name : x.UserCodeNavigation.Arabic_Name) : ((displayUserName == 0 && x.UserCodeNavigation.EmployeeCodeNavigation != null) ? x.UserCodeNavigation.EmployeeCodeNavigation.Name : x.UserCodeNavigation.Name));
            });
            if (result == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            return resultDto;
        }
        /// <summary>
        /// GetCompensationRequestsFinalSignatures
        /// </summary>
        /// <param name="id">CompensationRequestCode</param>
        /// <returns>CompensationRequestFinalDayRestSignatureDto</returns>
        public async Task<List<CompensationRequestFinalDayRestSignatureDto>> GetCompensationRequestsFinalSignatures(long id)
        {
            // The flow matches the day-of-rest method above, applied to the final rest-day
            // signature rows. The requester is still read through each row's
            // CompensationRequestForAdayOfRest navigation.
            List<CompensationRequestFinalDayRestSignature> result = _unitOfWork.CompensationDayOfRequestFinalSignatureRepo.GetCompensationRequestsFinalSignatures(id);
            var IsAzureWorked = _unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ConfigParameters.WFWorkedAzure));
            var _isAzureWorked = Convert.ToBoolean(IsAzureWorked);
            // Mapping happens here before the DisplayUserName and position lookups. Neither lookup
            // uses the DTOs, so this order has no effect on the result.
            List<CompensationRequestFinalDayRestSignatureDto> resultDto = _mapper.Map<List<CompensationRequestFinalDayRestSignatureDto>>(result);
            var displayUserName = DapperDataLayer.Query<byte>(ApplicationContext.ConnectionManager.BranchConnectionString, "SELECT DisplayUserName  " +
                       " FROM WF_RequestType " +
                       "WHERE RequestTypeId=" + (int)Requesttype.CompensationRequestFinalRestDay).FirstOrDefault();
            List<Position> PositionList = _unitOfWork.WfCommenRepo.GetAllPositions();
            var employeeCode = (from p in result select p.CompensationRequestForAdayOfRest.EmployeeId).FirstOrDefault();
            var employeeName = (from p in result select ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? p.CompensationRequestForAdayOfRest.EmployeeCodeNavigation.ArabicName : p.CompensationRequestForAdayOfRest.EmployeeCodeNavigation.Name).FirstOrDefault();
            // Fields are filled in the same way as in the day-of-rest method; only the order of
            // the assignments inside the loop differs.
            await resultDto.ForEachAsync(async x =>
            {
                if (x.UserCodeNavigation.EmployeeCodeNavigation != null)
                {
                    var employeeGuid = string.IsNullOrEmpty(x.UserCodeNavigation.EmployeeCodeNavigation.EmployeeGuide) ? x.UserCodeNavigation.EmployeeCode.ToString() : x.UserCodeNavigation.EmployeeCodeNavigation.EmployeeGuide;
                    // The lookup takes the first position whose PositionCode matches the signer's
                    // employee. When none matches, the null-conditional leaves PositionName null.
                    x.PositionName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? PositionList.Where(c => c.PositionCode == x.UserCodeNavigation.EmployeeCodeNavigation.PositionCode).FirstOrDefault()?.ArabicName : PositionList.Where(c => c.PositionCode == x.UserCodeNavigation.EmployeeCodeNavigation.PositionCode).FirstOrDefault()?.Name;
                    string imagePath = string.Empty;
                    x.UserCodeNavigation.UserImage = _isAzureWorked == true ? await GetImagesUserAzure(x.UserCodeNavigation.EmployeeCode.ToString()) : GetImagePathUser(employeeGuid.ToString(), x.UserCodeNavigation.EmployeeCodeNavigation.Sex, out imagePath);
                    x.ImagePath = imagePath;
                }
                x.EmployeeName = employeeCode + " _ " + employeeName;
                x.ApprovalName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? x.WfRequestStatus.RequestStatusName : x.WfRequestStatus.RequestStatusNameEn;
                x.RequestStatusId = (int)x.WfRequestStatus.RequestStatusId;
                // DisplayUserName is tested against 0 as in the first method, but using the value
                // read for CompensationRequestFinalRestDay rather than the day-of-rest type.
                x.UserName = x.UserCodeNavigation.UserName + " - " + (ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? ((displayUserName == 0 && x.UserCodeNavigation.EmployeeCodeNavigation != null) ? x.UserCodeNavigation.EmployeeCodeNavigation.Arabic_Name : x.UserCodeNavigation.Arabic_Name) : ((displayUserName == 0 && x.UserCodeNavigation.EmployeeCodeNavigation != null) ? x.UserCodeNavigation.EmployeeCodeNavigation.Name : x.UserCodeNavigation.Name));
            });
            if (resultDto == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            return resultDto;
        }

        /// <summary>
        /// GetPermissionRequestsSignatures
        /// </summary>
        /// <param name="id">PermissionRequestCode</param>
        /// <returns>PermissionRequestSignatureDto</returns>
        public async Task<List<PermissionRequestSignatureDto>> GetPermissionRequestsSignatures(long id)
        {
            // Permission rows reach the requester through PermissionRequestCodeNavigation and read
            // its EmployeeId.
            List<PermissionRequestSignature> result = _unitOfWork.PermissionRequestSignatureRepo.GetPermissionRequestsSignatures(id);
            var IsAzureWorked = _unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ConfigParameters.WFWorkedAzure));
            var _isAzureWorked = Convert.ToBoolean(IsAzureWorked);
            // The display setting here is read for the PermissionRequest type and is interpreted
            // differently below.
            var displayUserName = DapperDataLayer.Query<byte>(ApplicationContext.ConnectionManager.BranchConnectionString, "SELECT DisplayUserName  " +
                       " FROM WF_RequestType " +
                       "WHERE RequestTypeId=" + (int)Requesttype.PermissionRequest).FirstOrDefault();
            List<Position> PositionList = _unitOfWork.WfCommenRepo.GetAllPositions();
            var employeeCode = (from p in result select p.PermissionRequestCodeNavigation.EmployeeId).FirstOrDefault();
            var employeeName = (from p in result select ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? p.PermissionRequestCodeNavigation.EmployeeCodeNavigation.ArabicName : p.PermissionRequestCodeNavigation.EmployeeCodeNavigation.Name).FirstOrDefault();
            List<PermissionRequestSignatureDto> resultDto = _mapper.Map<List<PermissionRequestSignatureDto>>(result);
            await resultDto.ForEachAsync(async x =>
            {
                if (x.UserCodeNavigation.EmployeeCodeNavigation != null)
                {
                    var employeeGuid = string.IsNullOrEmpty(x.UserCodeNavigation.EmployeeCodeNavigation.EmployeeGuide) ? x.UserCodeNavigation.EmployeeCode.ToString() : x.UserCodeNavigation.EmployeeCodeNavigation.EmployeeGuide;
                    x.PositionName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? PositionList.Where(c => c.PositionCode == x.UserCodeNavigation.EmployeeCodeNavigation.PositionCode).FirstOrDefault()?.ArabicName : PositionList.Where(c => c.PositionCode == x.UserCodeNavigation.EmployeeCodeNavigation.PositionCode).FirstOrDefault()?.Name;
                    string imagePath = string.Empty;
                    x.UserCodeNavigation.UserImage = _isAzureWorked == true ? await GetImagesUserAzure(x.UserCodeNavigation.EmployeeCode.ToString()) : GetImagePathUser(employeeGuid.ToString(), x.UserCodeNavigation.EmployeeCodeNavigation.Sex, out imagePath);
                    x.ImagePath = imagePath;
                }
                // Unlike the other three methods, this test is DisplayUserName != 1, so any value
                // other than 1 picks the employee name. For example, a value of 2 shows the
                // employee name here but the user's own name in the compensation and air ticket
                // methods.
                x.UserName = x.UserCodeNavigation.UserName + " - " + (ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? ((displayUserName != 1 && x.UserCodeNavigation.EmployeeCodeNavigation != null) ? x.UserCodeNavigation.EmployeeCodeNavigation.Arabic_Name : x.UserCodeNavigation.Arabic_Name) : ((displayUserName != 1 && x.UserCodeNavigation.EmployeeCodeNavigation != null) ? x.UserCodeNavigation.EmployeeCodeNavigation.Name : x.UserCodeNavigation.Name));
                x.RequestStatusId = (int)x.WfRequestStatus.RequestStatusId;
                // The employee label uses the same first-row code and name for every signature row
                // of this permission request.
                x.EmployeeName = employeeCode + " _ " + employeeName;
                x.ApprovalName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? x.WfRequestStatus.RequestStatusName : x.WfRequestStatus.RequestStatusNameEn;
            });
            if (result == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            return resultDto;
        }

        /// <summary>
        /// GetAirTicketRequestsSignatures
        /// </summary>
        /// <param name="id">AirTicketRequestCode</param>
        /// <returns>AirTicketRequestSignatureDto</returns>
        public async Task<List<AirTicketRequestSignatureDto>> GetAirTicketRequestsSignatures(int id)
        {
            // Air ticket requests take an int id rather than a long. They reach the requester
            // through AirTicketRequestCodeNavigation and read EmployeeCode instead of EmployeeId.
            List<WF_AirTicketRequestSignature> result = _unitOfWork.AirTicketRequestSignatureRepo.GetAirTicketRequestsSignatures(id);
            var IsAzureWorked = _unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ConfigParameters.WFWorkedAzure));
            var _isAzureWorked = Convert.ToBoolean(IsAzureWorked);
            List<AirTicketRequestSignatureDto> resultDto = _mapper.Map<List<AirTicketRequestSignatureDto>>(result);
            // The setting is read for AdministrativeAirTicketReservation. A missing row again
            // yields 0, which favours the employee name.
            var displayUserName = DapperDataLayer.Query<byte>(ApplicationContext.ConnectionManager.BranchConnectionString, "SELECT DisplayUserName  " +
                                   " FROM WF_RequestType " +
                                   "WHERE RequestTypeId=" + (int)Requesttype.AdministrativeAirTicketReservation).FirstOrDefault();
            List<Position> PositionList = _unitOfWork.WfCommenRepo.GetAllPositions();
            var employeeCode = (from p in result select p.AirTicketRequestCodeNavigation.EmployeeCode).FirstOrDefault();
            var employeeName = (from p in result select ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? p.AirTicketRequestCodeNavigation.EmployeeCodeNavigation.ArabicName : p.AirTicketRequestCodeNavigation.EmployeeCodeNavigation.Name).FirstOrDefault();
            await resultDto.ForEachAsync(async x =>
            {
                if (x.UserCodeNavigation.EmployeeCodeNavigation != null)
                {
                    var employeeGuid = string.IsNullOrEmpty(x.UserCodeNavigation.EmployeeCodeNavigation.EmployeeGuide) ? x.UserCodeNavigation.EmployeeCode.ToString() : x.UserCodeNavigation.EmployeeCodeNavigation.EmployeeGuide;
                    x.PositionName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? PositionList.Where(c => c.PositionCode == x.UserCodeNavigation.EmployeeCodeNavigation.PositionCode).FirstOrDefault()?.ArabicName : PositionList.Where(c => c.PositionCode == x.UserCodeNavigation.EmployeeCodeNavigation.PositionCode).FirstOrDefault()?.Name;
                    string imagePath = string.Empty;
                    // employeeGuid is already a string, so it is passed without ToString; the
                    // image source choice and the out path behave as in the other methods.
                    x.UserCodeNavigation.UserImage = _isAzureWorked == true ? await GetImagesUserAzure(x.UserCodeNavigation.EmployeeCode.ToString()) : GetImagePathUser(employeeGuid, x.UserCodeNavigation.EmployeeCodeNavigation.Sex, out imagePath);
                    x.ImagePath = imagePath;
                }
                // The same label rule as the compensation methods applies: only DisplayUserName 0
                // with a linked employee shows the employee's name.
                x.UserName = x.UserCodeNavigation.UserName + " - " + (ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? ((displayUserName == 0 && x.UserCodeNavigation.EmployeeCodeNavigation != null) ? x.UserCodeNavigation.EmployeeCodeNavigation.Arabic_Name : x.UserCodeNavigation.Arabic_Name) : ((displayUserName == 0 && x.UserCodeNavigation.EmployeeCodeNavigation != null) ? x.UserCodeNavigation.EmployeeCodeNavigation.Name : x.UserCodeNavigation.Name));
                x.EmployeeName = employeeCode + " _ " + employeeName;
                // The status id and approval name come from the row's WfRequestStatus, which must
                // be loaded for every row.
                x.RequestStatusId = (int)x.WfRequestStatus.RequestStatusId;
                x.ApprovalName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? x.WfRequestStatus.RequestStatusName : x.WfRequestStatus.RequestStatusNameEn;
            });
            if (result == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            return resultDto;
        }
    }
}
