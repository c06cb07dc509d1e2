/*
 * Builds mail template fields for deleted requests, checks that follow-up mail recipients exist
 * before the last signature of a department request is saved, and loads the signature history of
 * fingerprint, combined vacation and change day-off requests. The three loaders follow one path.
 * They fetch signature rows, read the WFWorkedAzure flag, the position list and the
 * DisplayUserName flag of their request type, and map the rows to DTOs. Each DTO is then given an
 * image, a position name, an employee label, a status and a display user name. The employee label
 * comes from the first row and is written onto every DTO.
 */
using BLL.Workflow.Helper;
using DAL.Workflow;
using DAL.Workflow.ApplicationContext;
using Models.Workflow;
using Models.Workflow.AdministrativeRequests.Dto;
using Models.Workflow.AttendanceRequests.Dto;
using Models.Workflow.BasicData.Dto;
using Models.Workflow.Resource;
using DALTATO.Dapper;
using DALTATO.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace BLL.Workflow.AppServices
{
    public partial class WFCommonRequestFunctions
    {
        #region Helper Methods

        /// <summary>
        /// Copies the naming fields of the deleted request one to one, in both languages, and
        /// formats RequestDate as four-digit year, month and day joined by dashes.
        /// </summary>
        private static DeletedRequestFields GetDeletedRequestTemplateFields(DataToSendToForDeletedRequest fields, List<EmployeeDto> lstMailAddresses)
        {
            var result = new DeletedRequestFields
            {
                RequestTypeName = fields.RequestTypeName,
                RequestTypeNameEn = fields.RequestTypeNameEn,
                RequestDate = fields.RequestDate.ToString("yyyy-MM-dd"),
                EmployeeName = fields.EmployeeName,
                EmployeeNameAr = fields.EmployeeNameAr,
                SectionName = fields.SectionName,
                SectionNameAr = fields.SectionNameAr,
                DepartmentName = fields.DepartmentName,
                DepartmentNameAr = fields.DepartmentNameAr,
                PositionNameAr = fields.PositionNameAr,
                PositionName = fields.PositionName
            };

            return result;
        }

        /// <summary>
        /// Throws only when four things hold at once: the request is a department request, its type
        /// sends mail, its track lists user types to mail after the track, and the signature in dto
        /// is at the last step. In that case, any listed user type with no employee blocks the save
        /// unless the track allows skipping.
        /// </summary>
        protected void CheckSendEmailAfterTrackToUserType(WfMasterRequestsSignatureDto dto, RequestType requestTypeEnum)
        {
            var requestType = _unitOfWork.WfCommenRepo.GetRequestType((int)requestTypeEnum);
            var masterRequest = _unitOfWork.MasterRequestRepo.GetById(dto.MasterRequestCode);
            var track = _unitOfWork.TrackRepo.GetById(masterRequest.TrackCode);
            // The last step is the highest StepNumber among the request's signatures. With steps
            // 1, 2 and 3, a dto at step 3 runs the check and a dto at step 2 skips it.
            var lastStepNumber = masterRequest.WfMasterRequestsSignatures.Select(x => x.StepNumber).Max();
            var currentStepNumber = masterRequest.WfMasterRequestsSignatures.FirstOrDefault(x => x.MasterRequestSignatureCode == dto.MasterRequestSignatureCode).StepNumber;
            // Only a DepartmentApproval value of 1 counts as a department request; any other value
            // skips the whole check.
            var checkIsDepartmentRequest = masterRequest.DepartmentApproval == 1 ? true : false;
            if (checkIsDepartmentRequest && requestType.SendEmailNotification && !string.IsNullOrEmpty(track.SendEmailAfterTrackToUserTypes) && lastStepNumber == currentStepNumber)
            {
                // The track field holds integer user type ids separated by commas, so "2,5" checks
                // type 2 and then type 5. Types are checked in list order and the first one with
                // no employee throws. A part that is not a number makes int.Parse throw a
                // FormatException.
                foreach (var item in track.SendEmailAfterTrackToUserTypes.Split(',').Select(int.Parse).ToList())
                {
                    // A request with no EmployeeCode is looked up with 0.
                    var empType = _unitOfWork.EmployeeRepo.GetEmployeeType(masterRequest.EmployeeCode ?? 0, item);
                    // SkippSendEmailAfterTrack set to true lets the save go on even when no
                    // employee fills the user type.
                    if (GetEmployeeByUserType(empType, item) == null && !track.SkippSendEmailAfterTrack)
                        throw new CustomException(WorkflowCommonRes.MsgCantSaveSignatureBecauseSendEmailAfterTrackToUserTypeNotExist);
                }
            }
        }

        /// <summary>
        /// Returns the signatures of fingerprint request id as DTOs filled in for display.
        /// </summary>
        public async Task<List<FingerPrintRequestSignatureDto>> GetFingerPrintRequestSignature(long id)
        {

            var result = _unitOfWork.FingerPrintRequestSignatureRepo.GetFingerPrintRequestSignature(id);
            var PositionList = _unitOfWork.WfCommenRepo.GetAllPositions();

            // The config text goes through Convert.ToBoolean, so "true" and "false" in any letter
            // case work, null gives false, and any other text throws.
            var _configValue = _unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey("WFWorkedAzure");
            var _isAzureWorked = Convert.ToBoolean(_configValue);
            // Reads the DisplayUserName byte for the fingerprint request type. FirstOrDefault
            // gives 0 when there is no row. A value of 1 makes UserName show the security user's
            // own name instead of the linked employee's name.
            var displayUserName = DapperDataLayer.Query<byte>(ConnectionManager.BranchConnectionString, string.Format(@"SELECT DisplayUserName  FROM WF_RequestType WHERE RequestTypeId={0}", (int)RequestType.FingerPrintRequest), null).FirstOrDefault();

            var resultDto = _mapper.Map<List<FingerPrintRequestSignatureDto>>(result);
            // All rows belong to one request, so the requester's code and name are read from the
            // first row only. The name is in Arabic or English to match the current language.
            var employeeCode = result.Select(p => p.FingerPrintRequestCodeNavigation.EmployeeId).FirstOrDefault();
            var employeeName = result.Select(p => AppConfiguration.CurrentLanguage == Languages.Arabic ? p.FingerPrintRequestCodeNavigation.EmployeeCodeNavigation.ArabicName : p.FingerPrintRequestCodeNavigation.EmployeeCodeNavigation.Name).FirstOrDefault();

            await resultDto.ForEachAsync(async x =>
            {
                // Only users linked to an employee get an image and a position; other users keep
                // what the mapper set.
                if (x.UserCodeNavigation.EmployeeCodeNavigation != null)
                {
                    // The picture name falls back to the employee code when EmployeeGuide is
                    // empty.
                    string picName = !string.IsNullOrEmpty(x.UserCodeNavigation.EmployeeCodeNavigation.EmployeeGuide) ?
                                x.UserCodeNavigation.EmployeeCodeNavigation.EmployeeGuide : x.UserCodeNavigation.EmployeeCode.ToString();
                    var imagePath = string.Empty;
                    // With the Azure flag on, the image is fetched by employee code and imagePath
                    // stays empty. Otherwise GetImagePathUser returns the image and fills
                    // imagePath through its out parameter, using the picture name and the
                    // employee's sex.
                    x.UserCodeNavigation.UserImage = _isAzureWorked ? await GetImagesUserAzure(x.UserCodeNavigation.EmployeeCode.ToString()) : GetImagePathUser(picName.ToString(), x.UserCodeNavigation.EmployeeCodeNavigation.Sex, out imagePath);
                    x.ImagePath = imagePath;
                    // The position is matched by PositionCode in the list loaded once above. When
                    // no position matches, the name is null.
                    x.PositionName = AppConfiguration.CurrentLanguage == Languages.Arabic
                                        ? PositionList.FirstOrDefault(c => c.PositionCode == x.UserCodeNavigation.EmployeeCodeNavigation.PositionCode)?.ArabicName
                                        : PositionList.FirstOrDefault(c => c.PositionCode == x.UserCodeNavigation.EmployeeCodeNavigation.PositionCode)?.Name;
                }
                // The label joins code and name with " _ ", so code 1024 gives "1024 _ " followed
                // by the name.
                x.EmployeeName = employeeCode.ToString() + " _ " + employeeName;
                // The user name is the login name, then " - ", then a display name in the current
                // language. That display name comes from the user record when DisplayUserName is 1
                // or no employee is linked, and from the employee record otherwise.
                x.UserName = x.UserCodeNavigation.UserName + " - " + (AppConfiguration.CurrentLanguage == Languages.Arabic ?
               ((displayUserName == 1) || (x.UserCodeNavigation.EmployeeCodeNavigation == null) ? x.UserCodeNavigation.Arabic_Name : x.UserCodeNavigation.EmployeeCodeNavigation.Arabic_Name) :
               ((displayUserName == 1) || (x.UserCodeNavigation.EmployeeCodeNavigation == null) ? x.UserCodeNavigation.Name : x.UserCodeNavigation.EmployeeCodeNavigation.Name));
                x.RequestStatusId = (int)x.WfRequestStatus.RequestStatusId;
            });

            // A null repository result ends in NotExistException instead of an empty list.
            if (result == null)
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            return resultDto;
        }

        /// <summary>
        /// Returns the signatures of a combined vacation request, sorted by step. It fills the same
        /// display fields as the fingerprint loader and also sets a localized approval name.
        /// </summary>
        public async Task<List<CombinedVacationRequestSignatureDto>> GetCombinedVacationsRequestSignature(int actionBy, long unitNumber, bool isMobile = false)
        {
            // When actionBy is a replacement employee for unitNumber, the result is an empty list
            // and nothing else is loaded.
            if (_unitOfWork.CombinedVacationsRequestSignatureRepo.CheckIsReplacementEmployee(actionBy, unitNumber))
                return new List<CombinedVacationRequestSignatureDto>();
            var result = _unitOfWork.CombinedVacationsRequestSignatureRepo.GetCombinedVacationsRequestSignature(unitNumber);
            var _configValue = _unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey("WFWorkedAzure");
            var _isAzureWorked = Convert.ToBoolean(_configValue);
            var PositionList = _unitOfWork.WfCommenRepo.GetAllPositions();
            var displayUserName = DapperDataLayer.Query<byte>(ConnectionManager.BranchConnectionString, string.Format(@"SELECT DisplayUserName  FROM WF_RequestType WHERE RequestTypeId={0}", (int)RequestType.CombinedVacations), null).FirstOrDefault();
            var resultDto = _mapper.Map<List<CombinedVacationRequestSignatureDto>>(result);
            var employeeCode = result.Select(p => p.VacationRequestCodeNavigation.EmployeeId).FirstOrDefault();
            var employeeName = result.Select(p => AppConfiguration.CurrentLanguage == Languages.Arabic ? p.VacationRequestCodeNavigation.EmployeeCodeNavigation.ArabicName : p.VacationRequestCodeNavigation.EmployeeCodeNavigation.Name).FirstOrDefault();

            await resultDto.ForEachAsync(async x =>
            {
                if (x.UserCodeNavigation.EmployeeCodeNavigation != null)
                {
                    string picName = !string.IsNullOrEmpty(x.UserCodeNavigation.EmployeeCodeNavigation.EmployeeGuide) ?
                        x.UserCodeNavigation.EmployeeCodeNavigation.EmployeeGuide : x.UserCodeNavigation.EmployeeCode.ToString();
                    var imagePath = string.Empty;
                    x.UserCodeNavigation.UserImage = _isAzureWorked ? await GetImagesUserAzure(x.UserCodeNavigation.EmployeeCode.ToString()) : GetImagePathUser(picName.ToString(), x.UserCodeNavigation.EmployeeCodeNavigation.Sex, out imagePath);
                    x.ImagePath = imagePath;
                    x.PositionName = AppConfiguration.CurrentLanguage == Languages.Arabic
                                        ? PositionList.FirstOrDefault(c => c.PositionCode == x.UserCodeNavigation.EmployeeCodeNavigation.PositionCode)?.ArabicName
                                        : PositionList.FirstOrDefault(c => c.PositionCode == x.UserCodeNavigation.EmployeeCodeNavigation.PositionCode)?.Name;
                }
                x.EmployeeName = employeeCode.ToString() + " _ " + employeeName;
                x.RequestStatusId = (int)x.WfRequestStatus.RequestStatusId;
                // ApprovalName is the request status name in Arabic or English, to match the
                // current language.
                x.ApprovalName = AppConfiguration.CurrentLanguage == Languages.Arabic
                                ? x.WfRequestStatus.RequestStatusName
                                : x.WfRequestStatus.RequestStatusNameEn;
                x.UserName = x.UserCodeNavigation.UserName + " - " + (AppConfiguration.CurrentLanguage == Languages.Arabic ?
               ((displayUserName == 1) || (x.UserCodeNavigation.EmployeeCodeNavigation == null) ? x.UserCodeNavigation.Arabic_Name : x.UserCodeNavigation.EmployeeCodeNavigation.Arabic_Name) :
               ((displayUserName == 1) || (x.UserCodeNavigation.EmployeeCodeNavigation == null) ? x.UserCodeNavigation.Name : x.UserCodeNavigation.EmployeeCodeNavigation.Name));
            });

            // Sorts by StepNumber in ascending order, so steps 3, 1 and 2 come back as 1, 2 and 3.
            if (resultDto != null)
                resultDto = resultDto.OrderBy(p => p.StepNumber).ToList();
            if (resultDto == null)
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);

            return resultDto;
        }

        /// <summary>
        /// Works like the fingerprint loader but reads the user through SecurityUser and the status
        /// through WF_RequestStatus. It also sets ApprovalName and leaves the rows in the order the
        /// repository gives.
        /// </summary>
        public async Task<List<ChangeDayoffRequestSignatureWithNavigationDto>> GetChangeDayOffRequestSignatures(long id)
        {
            var result = _unitOfWork.ChangeDayOffRequestSignatureRepo.GetChangeDayoffRequestSignature(id);
            var _configValue = _unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey("WFWorkedAzure");
            var _isAzureWorked = Convert.ToBoolean(_configValue);
            var PositionList = _unitOfWork.WfCommenRepo.GetAllPositions();
            var displayUserName = DapperDataLayer.Query<byte>(ConnectionManager.BranchConnectionString, string.Format(@"SELECT DisplayUserName  FROM WF_RequestType WHERE RequestTypeId={0}", (int)RequestType.ChangeDayoffRequest), null).FirstOrDefault();

            var resultDto = _mapper.Map<List<ChangeDayoffRequestSignatureWithNavigationDto>>(result);

            var employeeCode = result.Select(p => p.WF_ChangeDayoffRequest.EmployeeId).FirstOrDefault();
            var employeeName = result.Select(p => AppConfiguration.CurrentLanguage == Languages.Arabic ? p.WF_ChangeDayoffRequest.Employees.ArabicName : p.WF_ChangeDayoffRequest.Employees.Name).FirstOrDefault();

            await resultDto.ForEachAsync(async x =>
            {
                if (x.SecurityUser.EmployeeCodeNavigation != null)
                {
                    string picName = !string.IsNullOrEmpty(x.SecurityUser.EmployeeCodeNavigation.EmployeeGuide) ?
                        x.SecurityUser.EmployeeCodeNavigation.EmployeeGuide : x.SecurityUser.EmployeeCode.ToString();
                    // The position is set before the image here; neither step uses the other's
                    // result, so their order does not matter.
                    x.PositionName = AppConfiguration.CurrentLanguage == Languages.Arabic
                                        ? PositionList.FirstOrDefault(c => c.PositionCode == x.SecurityUser.EmployeeCodeNavigation.PositionCode)?.ArabicName
                                        : PositionList.FirstOrDefault(c => c.PositionCode == x.SecurityUser.EmployeeCodeNavigation.PositionCode)?.Name;
                    var imagePath = string.Empty;
                    x.SecurityUser.UserImage = _isAzureWorked ? await GetImagesUserAzure(x.SecurityUser.EmployeeCode.ToString()) : GetImagePathUser(picName.ToString(), x.SecurityUser.EmployeeCodeNavigation.Sex, out imagePath);
                    x.ImagePath = imagePath;
                }
                x.EmployeeName = employeeCode.ToString() + " _ " + employeeName;
                x.RequestStatusId = (int)x.WF_RequestStatus.RequestStatusId;
                x.ApprovalName = AppConfiguration.CurrentLanguage == Languages.Arabic
                                ? x.WF_RequestStatus.RequestStatusName
                                : x.WF_RequestStatus.RequestStatusNameEn;
                x.UserName = x.SecurityUser.UserName + " - " + (AppConfiguration.CurrentLanguage == Languages.Arabic ?
               ((displayUserName == 1) || (x.SecurityUser.EmployeeCodeNavigation == null) ? x.SecurityUser.Arabic_Name : x.SecurityUser.EmployeeCodeNavigation.Arabic_Name) :
               ((displayUserName == 1) || (x.SecurityUser.EmployeeCodeNavigation == null) ? x.SecurityUser.Name : x.SecurityUser.EmployeeCodeNavigation.Name));
            });

            // As in the other loaders, a null repository result ends in NotExistException.
            if (result == null)
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            return resultDto;

        }
        #endregion
    }
}
