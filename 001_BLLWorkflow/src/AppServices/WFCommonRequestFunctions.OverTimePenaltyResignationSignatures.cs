/*
 * Builds the list of approval signatures shown for four kinds of workflow request: final overtime,
 * overtime, penalty and resignation. Each method loads the signature rows for one request id and
 * maps them to DTOs with AutoMapper. It then fills every DTO with display text in the current
 * language: the signer's position, image and name, the approval status, and the requester's code
 * and name. The requester's code and name come from the first row and are copied to every DTO. No
 * state is shared between calls, since each call reads its own image-storage flag and name-display
 * setting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using BLL.Workflow.Helper;
using DAL.Workflow;
using Dapper;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AdministrativeRequests;
using Models.Workflow;
using Models.Workflow.AdministrativeRequests;
using Models.Workflow.AdministrativeRequests.Dto;
using Models.Workflow.Resource;
using Newtonsoft.Json;
using SharedKernel.Global;
using DALTATO.Dapper;
using DALTATO.Exceptions;

namespace BLL.Workflow.AppServices
{
    public partial class WFCommonRequestFunctions
    {
        /// <summary>
        /// The rows for a final overtime request come back in the order the repository returns
        /// them. The DTO list is returned after every element has been filled in.
        /// </summary>
        public async Task<List<OverTimeRequestFinalSignatureDto>> GetOverTimeRequestsFinalSignatures(long id)
        {
            var result = _unitOfWork.OverTimeRequestFinalSignatureRepo.GetOverTimeRequestsFinalSignatures(id);

            // The flag chooses how signer images are loaded, from Azure or from a local path.
            // Convert.ToBoolean turns a null setting into false, so a missing key falls back to
            // the non-Azure branch.
            var _config = _unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey("WFWorkedAzure");
            bool _isAzureWorked = Convert.ToBoolean(_config);

            // Reads the request type's DisplayUserName setting. When the request type has no row,
            // FirstOrDefault yields 0, which selects the employee's name wherever the signer has
            // an employee record.
            byte displayUserName =
                DapperDataLayer.Query<byte>(ApplicationContext.ConnectionManager.BranchConnectionString,
                    string.Format(
                        "SELECT DisplayUserName  FROM WF_RequestType WHERE RequestTypeId={0}", (int)RequestType.OverTimeRequestFinal), null)
                    .FirstOrDefault();

            // Mapping happens before the loop, so the navigation objects read below (user,
            // employee, request status) must have been carried over by the mapping profile.
            var resultDto = _mapper.Map<List<OverTimeRequestFinalSignatureDto>>(result);
            var PositionList = _unitOfWork.WfCommenRepo.GetAllPositions();

            // The requester is taken from the first signature row only, because every row belongs
            // to the same request. With an empty result the code stays 0 and the name stays null.
            int employeeCode = result.Select(p => p.OverTimeRequestCodeNavigation.EmployeeId).FirstOrDefault();
            var employeeName = result.Select(p =>
            {
                return ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic
                    ? p.OverTimeRequestCodeNavigation.EmployeeCodeNavigation.ArabicName
                    : p.OverTimeRequestCodeNavigation.EmployeeCodeNavigation.Name;
            }).FirstOrDefault();
            await resultDto.ForEachAsync(async x =>
            {
                if (x.UserCodeNavigation.EmployeeCodeNavigation != null)
                {
                    // Image lookups key on EmployeeGuide when it has text. Otherwise they use the
                    // numeric EmployeeCode as a string, so a signer with code 57 and no guide is
                    // looked up as "57".
                    string employeeGuide = string.IsNullOrEmpty(x.UserCodeNavigation.EmployeeCodeNavigation.EmployeeGuide) ? x.UserCodeNavigation.EmployeeCode.ToString() : x.UserCodeNavigation.EmployeeCodeNavigation.EmployeeGuide;
                    // A PositionCode absent from PositionList leaves PositionName null.
                    x.PositionName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic
                        ? PositionList.FirstOrDefault(c => c.PositionCode == x.UserCodeNavigation.EmployeeCodeNavigation.PositionCode)?.ArabicName :
                        PositionList.FirstOrDefault(c => c.PositionCode == x.UserCodeNavigation.EmployeeCodeNavigation.PositionCode)?.Name;
                    var imagePath = string.Empty;
                    // On the Azure branch imagePath is never assigned, so ImagePath ends up as an
                    // empty string. On the local branch GetImagePathUser returns the image and
                    // sets imagePath through its out parameter.
                    x.UserCodeNavigation.UserImage = _isAzureWorked ? await  GetImagesUserAzure(x.UserCodeNavigation.EmployeeCode.ToString()) :
                        GetImagePathUser(employeeCode: employeeGuide,
                             x.UserCodeNavigation.EmployeeCodeNavigation.Sex, out imagePath);
                    x.ImagePath = imagePath;
                    // This assignment replaces the UserImage set just above. On the local branch
                    // the stored image therefore comes from GetImagesUserNotAzure, while ImagePath
                    // keeps the path written by GetImagePathUser.
                    x.UserCodeNavigation.UserImage = _isAzureWorked ? await  GetImagesUserAzure(x.UserCodeNavigation.EmployeeCode.ToString()) :
                        GetImagesUserNotAzure(employeeCode:
                            employeeGuide.ToString());
                }

                // Every row shows the same requester text. For example, code 1234 and name N give
                // "1234 _ N", and an empty result would give "0 _ " plus nothing.
                x.EmployeeName = employeeCode.ToString() + " _ " + employeeName;
                // The status id is cast to int to fill RequestStatusId. ApprovalName takes the
                // Arabic or English status name, matching the current language.
                x.RequestStatusId = (int) x.WfRequestStatus.RequestStatusId;
                x.ApprovalName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic
                    ? x.WfRequestStatus.RequestStatusName
                    : x.WfRequestStatus.RequestStatusNameEn;

                // The label is the login name, " - ", then a display name. The security user's own
                // name is used when DisplayUserName is 1 or the user has no employee record. Any
                // other setting uses the linked employee's name, in Arabic or English.
                x.UserName = x.UserCodeNavigation.UserName + " - " + (ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic
                                 ? (((displayUserName == 1) || (x.UserCodeNavigation.EmployeeCodeNavigation == null)) ? x.UserCodeNavigation.Arabic_Name : x.UserCodeNavigation.EmployeeCodeNavigation.Arabic_Name)
                                 : (((displayUserName == 1) || (x.UserCodeNavigation.EmployeeCodeNavigation == null)) ? x.UserCodeNavigation.Name : x.UserCodeNavigation.EmployeeCodeNavigation.Name));

            });

            if (result == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }


            return resultDto;
        }
        /// <summary>
        /// Unlike the final overtime version, this method sorts the signatures by StepNumber and
        /// sets UserImage once per signer.
        /// </summary>
        public async Task<List<OverTimeRequestSignatureDto>> GetOverTimeRequestsSignatures(long id)
        {

            // OrderBy sorts ascending and keeps the repository order among equal StepNumber
            // values. ToList fixes that order before the rows are mapped.
            var result = _unitOfWork.OverTimeRequestSignatureRepo.GetOverTimeRequestsSignatures(id).OrderBy(x => x.StepNumber).ToList();

            var _config = _unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey("WFWorkedAzure");
            bool _isAzureWorked = Convert.ToBoolean(_config);

            byte displayUserName =
                DapperDataLayer.Query<byte>(ApplicationContext.ConnectionManager.BranchConnectionString,
                    string.Format(
                        "SELECT DisplayUserName  FROM WF_RequestType WHERE RequestTypeId={0}", (int)RequestType.OverTimeRequest), null)
                    .FirstOrDefault();

            var resultDto = _mapper.Map<List<OverTimeRequestSignatureDto>>(result);
            var PositionList = _unitOfWork.WfCommenRepo.GetAllPositions();

            int employeeCode = result.Select(p => p.OverTimeRequestCodeNavigation.EmployeeId).FirstOrDefault();
            var employeeName = result.Select(p =>
            {
                return ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic
                    ? p.OverTimeRequestCodeNavigation.EmployeeCodeNavigation.ArabicName
                    : p.OverTimeRequestCodeNavigation.EmployeeCodeNavigation.Name;
            }).FirstOrDefault();

            await resultDto.ForEachAsync(async x =>
            {
                if (x.UserCodeNavigation.EmployeeCodeNavigation != null)
                {
                    var imagePath = string.Empty;
                    var employeeGuide = string.IsNullOrEmpty(x.UserCodeNavigation.EmployeeCodeNavigation.EmployeeGuide) ? x.UserCodeNavigation.EmployeeCode.ToString() : x.UserCodeNavigation.EmployeeCodeNavigation.EmployeeGuide;
                    // Azure images are keyed by EmployeeCode, while local images are keyed by
                    // employeeGuide together with the employee's Sex value.
                    x.UserCodeNavigation.UserImage = _isAzureWorked ? await GetImagesUserAzure(x.UserCodeNavigation.EmployeeCode.ToString()) :
                         GetImagePathUser(employeeCode: employeeGuide,  x.UserCodeNavigation.EmployeeCodeNavigation.Sex, out imagePath);

                    x.ImagePath = imagePath;

                    // A PositionCode absent from PositionList leaves PositionName null.
                    x.PositionName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic
                        ? PositionList.FirstOrDefault(c => c.PositionCode == x.UserCodeNavigation.EmployeeCodeNavigation.PositionCode)?.ArabicName :
                        PositionList.FirstOrDefault(c => c.PositionCode == x.UserCodeNavigation.EmployeeCodeNavigation.PositionCode)?.Name;
                }
                // Rows whose signer has no employee record still receive the requester text,
                // status and signer label. Their PositionName, UserImage and ImagePath keep
                // whatever the mapping produced.
                x.EmployeeName = employeeCode.ToString() + " _ " + employeeName;
                x.RequestStatusId = (int)x.WfRequestStatus.RequestStatusId;

                x.ApprovalName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic
                    ? x.WfRequestStatus.RequestStatusName
                    : x.WfRequestStatus.RequestStatusNameEn;

                x.UserName = x.UserCodeNavigation.UserName + " - " + (ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic
                                 ? (((displayUserName == 1) || (x.UserCodeNavigation.EmployeeCodeNavigation == null)) ? x.UserCodeNavigation.Arabic_Name : x.UserCodeNavigation.EmployeeCodeNavigation.Arabic_Name)
                                 : (((displayUserName == 1) || (x.UserCodeNavigation.EmployeeCodeNavigation == null)) ? x.UserCodeNavigation.Name : x.UserCodeNavigation.EmployeeCodeNavigation.Name));



            });

            if (result == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }


            return resultDto;
        }

        /// <summary>
        /// Penalty rows reach the requester through WFPenaltyRequestNavigation and the signer
        /// through SecurityUserNavigation, unlike the overtime rows. The id here is an int, not a
        /// long.
        /// </summary>
        public async Task<List<PenaltyRequestSignatureDto>> GetPenaltyRequestSignature(int id)
        {
            var result = _unitOfWork.PenaltyRequestSignaturesRepo.GetPenaltyRequestSignature(id);

            var _config = _unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey("WFWorkedAzure");
            bool _isAzureWorked = Convert.ToBoolean(_config);

            byte displayUserName =
                DapperDataLayer.Query<byte>(ApplicationContext.ConnectionManager.BranchConnectionString,
                    string.Format(
                        "SELECT DisplayUserName  FROM WF_RequestType WHERE RequestTypeId={0}", (int)RequestType.Penalty), null)
                    .FirstOrDefault();

            var resultDto = _mapper.Map<List<PenaltyRequestSignatureDto>>(result);
            var PositionList = _unitOfWork.WfCommenRepo.GetAllPositions();

            // EmployeeCode of the first penalty row identifies the requester for the whole list,
            // as in the overtime methods.
            int employeeCode = result.Select(p => p.WFPenaltyRequestNavigation.EmployeeCode).FirstOrDefault();
            var employeeName = result.Select(p =>
            {
                return ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic
                    ? p.WFPenaltyRequestNavigation.EmployeesCodeNavigation.ArabicName
                    : p.WFPenaltyRequestNavigation.EmployeesCodeNavigation.Name;
            }).FirstOrDefault();
            await resultDto.ForEachAsync(async x =>
            {
                if (x.SecurityUserNavigation.EmployeeCodeNavigation != null)
                {

                    var employeeGuide = string.IsNullOrEmpty(x.SecurityUserNavigation.EmployeeCodeNavigation.EmployeeGuide) ? x.SecurityUserNavigation.EmployeeCode.ToString() : x.SecurityUserNavigation.EmployeeCodeNavigation.EmployeeGuide;

                    // PositionList is loaded once per call and searched linearly. The first entry
                    // with a matching PositionCode supplies the name.
                    x.PositionName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic
                       ? PositionList.FirstOrDefault(c => c.PositionCode == x.SecurityUserNavigation.EmployeeCodeNavigation.PositionCode)?.ArabicName :
                       PositionList.FirstOrDefault(c => c.PositionCode == x.SecurityUserNavigation.EmployeeCodeNavigation.PositionCode)?.Name;
                    var imagePath = string.Empty;
                    // The same image rule as the overtime methods applies, with the employee guide
                    // again falling back to the numeric code.
                    x.SecurityUserNavigation.UserImage = _isAzureWorked ? await GetImagesUserAzure(x.SecurityUserNavigation.EmployeeCode.ToString()) :
                        GetImagePathUser(employeeCode: employeeGuide.ToString(),  x.SecurityUserNavigation.EmployeeCodeNavigation.Sex, out imagePath);
                    x.ImagePath = imagePath;
                }
                // The signer label rule is the same as in the overtime methods: DisplayUserName 1,
                // or no employee record, shows the security user's name.
                x.UserName = x.SecurityUserNavigation.UserName + " - " + (ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic
                                 ? (((displayUserName == 1) || (x.SecurityUserNavigation.EmployeeCodeNavigation == null)) ? x.SecurityUserNavigation.Arabic_Name : x.SecurityUserNavigation.EmployeeCodeNavigation.Arabic_Name)
                                 : (((displayUserName == 1) || (x.SecurityUserNavigation.EmployeeCodeNavigation == null)) ? x.SecurityUserNavigation.Name : x.SecurityUserNavigation.EmployeeCodeNavigation.Name)); ;
                x.EmployeeName = employeeCode.ToString() + " _ " + employeeName;
                x.RequestStatusId = (int)x.WFRequestStatusNavigation.RequestStatusId;
                x.ApprovalName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic
                    ? x.WFRequestStatusNavigation.RequestStatusName
                    : x.WFRequestStatusNavigation.RequestStatusNameEn;


            });

            if (result == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }


            return resultDto;
        }

        /// <summary>
        /// The steps match the penalty method. The difference lies in how imagePath is scoped and
        /// how the signer label's name is chosen.
        /// </summary>
        public async Task<List<ResignationRequestSignatureDto>> GetResignationRequestsSignatures(int id)
        {
            var result = _unitOfWork.ResignationRequestSignatureRepo.GetResignationRequestsSignatures(id);

            var _config = _unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey("WFWorkedAzure");
            bool _isAzureWorked = Convert.ToBoolean(_config);



            byte displayUserName =
                DapperDataLayer.Query<byte>(ApplicationContext.ConnectionManager.BranchConnectionString,
                    string.Format(
                        "SELECT DisplayUserName  FROM WF_RequestType WHERE RequestTypeId={0}", (int)RequestType.Resignation), null)
                    .FirstOrDefault();

            var resultDto = _mapper.Map<List<ResignationRequestSignatureDto>>(result);
            var PositionList = _unitOfWork.WfCommenRepo.GetAllPositions();

            int employeeCode = result.Select(p => p.ResignationRequestNavigation.EmployeeCode).FirstOrDefault();
            var employeeName = result.Select(p =>
            {
                return ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic
                    ? p.ResignationRequestNavigation.EmployeesCodeNavigation.ArabicName
                    : p.ResignationRequestNavigation.EmployeesCodeNavigation.Name;
            }).FirstOrDefault();

            await resultDto.ForEachAsync(async x =>
            {
                // imagePath is declared outside the employee check, so ImagePath is assigned for
                // every row. Signers without an employee record, and every signer on the Azure
                // branch, get an empty string.
                var imagePath = string.Empty;
                if (x.SecurityUserNavigation.EmployeeCodeNavigation != null)
                {
                    var employeeGuide = string.IsNullOrEmpty(x.SecurityUserNavigation.EmployeeCodeNavigation.EmployeeGuide) ? x.SecurityUserNavigation.EmployeeCode.ToString() : x.SecurityUserNavigation.EmployeeCodeNavigation.EmployeeGuide;
                    x.SecurityUserNavigation.UserImage = _isAzureWorked ? await GetImagesUserAzure(x.SecurityUserNavigation.EmployeeCode.ToString()) :
                        GetImagePathUser(employeeCode: employeeGuide.ToString(),  x.SecurityUserNavigation.EmployeeCodeNavigation.Sex, out imagePath);
                    x.PositionName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic
                       ? PositionList.FirstOrDefault(c => c.PositionCode == x.SecurityUserNavigation.EmployeeCodeNavigation.PositionCode)?.ArabicName :
                       PositionList.FirstOrDefault(c => c.PositionCode == x.SecurityUserNavigation.EmployeeCodeNavigation.PositionCode)?.Name;
                }
                // This test is written the other way round from the other methods: the employee's
                // name is used only when DisplayUserName is exactly 0 and an employee record
                // exists. A setting of 2 shows the security user's name here, while the other
                // three methods would show the employee's name.
                x.UserName = x.SecurityUserNavigation.UserName + " - " + (ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic
                                 ? ((displayUserName == 0 && x.SecurityUserNavigation.EmployeeCodeNavigation != null) ? x.SecurityUserNavigation.EmployeeCodeNavigation.Arabic_Name : x.SecurityUserNavigation.Arabic_Name)
                                 : ((displayUserName == 0 && x.SecurityUserNavigation.EmployeeCodeNavigation != null) ? x.SecurityUserNavigation.EmployeeCodeNavigation.Name : x.SecurityUserNavigation.Name));
                x.EmployeeName = employeeCode.ToString() + " _ " + employeeName;
                x.RequestStatusId = (int)x.WFRequestStatusNavigation.RequestStatusId;
                x.ApprovalName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic
                    ? x.WFRequestStatusNavigation.RequestStatusName
                    : x.WFRequestStatusNavigation.RequestStatusNameEn;
                // The assignment runs after the awaited image lookup, so it sees any path written
                // by GetImagePathUser for this row.
                x.ImagePath = imagePath;


            });

            if (result == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }


            return resultDto;
        }
    }
}
