/*
 * Turns the signature rows of a workflow request into display DTOs for loan, promotion, new
 * employees, casual and new hire requests. Each method loads the signatures for one request id,
 * reads that request type's DisplayUserName flag from the branch database, and loads the full
 * position list. It then fills each DTO with a combined user label, the signer's position name, a
 * user image or image path, and the status name. The current application language chooses Arabic
 * or English text everywhere. The four async methods also read the WFWorkedAzure parameter to
 * choose where images come from; the new hire method builds its DTOs by hand and only builds local
 * image paths.
 */
using AutoMapper;
using BLL.Workflow.Helper;
using DAL.Workflow;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.FinancialRequests;
using Models.Workflow;
using Models.Workflow.FinancialRequests.Dto;
using Models.Workflow.RecruitRequests.Dto;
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
        /// <summary>
        /// Returns one DTO per signature on the loan request with the given id. The requester's
        /// code and name are read once from the first row and copied onto every DTO, so the method
        /// assumes all rows belong to the same request.
        /// </summary>
        public async Task<List<LoanRequestSignatureDto>> GetLoanRequestsSignatures(long id)
        {
            var result = _unitOfWork.LoanRequestSignatureRepo.GetLoanRequestsSignatures(id);
            // The WFWorkedAzure parameter decides the image source for every row. A stored value
            // that Convert.ToBoolean cannot read throws here, before any row is processed.
            var isAzureWorked = _unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey("WFWorkedAzure");
            bool _isAzureWorked = Convert.ToBoolean(isAzureWorked);
            // Reads a single byte flag for the loan request type. FirstOrDefault gives 0 when no
            // row matches, and 0 means the linked employee's name is shown instead of the user's
            // own name wherever an employee exists.
            var displayUserName = DapperDataLayer.Query<byte>(ApplicationContext.ConnectionManager.BranchConnectionString, string.Format("SELECT DisplayUserName " +
             " FROM WF_RequestType WHERE RequestTypeId={0}", (int)RequestType.LoanRequest)).FirstOrDefault();
            // The position list is loaded once and searched in memory for each signer, so the
            // database is not queried once per row.
            var PositionList = _unitOfWork.WfCommenRepo.GetAllPositions();
            // Only the first signature is used to get the requester. With an empty list,
            // FirstOrDefault gives the default value, so the label built later would be just the
            // separator plus defaults, but no DTO exists to receive it.
            var employeeCode = result.Select(p => p.LoanRequestCodeNavigation.EmployeeId).FirstOrDefault();
            var employeeName = result.Select(p => ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? p.LoanRequestCodeNavigation.EmployeeCodeNavigation.ArabicName : p.LoanRequestCodeNavigation.EmployeeCodeNavigation.Name).FirstOrDefault();
            // AutoMapper copies the navigation objects used below. The loop reads
            // UserCodeNavigation and WfRequestStatus without null checks, so the repository must
            // load both for every row.
            var resultDto = _mapper.Map<List<LoanRequestSignatureDto>>(result);
            await resultDto.ForEachAsync(async x =>
            {
                // Image, image path and position are only filled for users linked to an employee
                // record. Users without one keep whatever values the mapping gave them.
                if (x.UserCodeNavigation.EmployeeCodeNavigation != null)
                {

                    // The local image key prefers the employee's guide string. When it is null or
                    // empty, the numeric employee code is used instead. For example, an empty
                    // guide with code 1025 gives the key "1025".
                    var employeeId = !String.IsNullOrEmpty(x.UserCodeNavigation.EmployeeCodeNavigation.EmployeeGuide) ? x.UserCodeNavigation.EmployeeCodeNavigation.EmployeeGuide : x.UserCodeNavigation.EmployeeCode.ToString();
                    string imagePath = string.Empty;
                    // When Azure is enabled the image is fetched by employee code alone, and
                    // imagePath stays empty. Otherwise GetImagePathUser receives the key and the
                    // sex field, returns the image and sets imagePath through its out parameter.
                    x.UserCodeNavigation.UserImage = _isAzureWorked ? await GetImagesUserAzure(x.UserCodeNavigation.EmployeeCode.ToString()) : GetImagePathUser(employeeId.ToString(), x.UserCodeNavigation.EmployeeCodeNavigation.Sex, out imagePath);
                    x.ImagePath = imagePath;
                    // A position code missing from the list gives a null PositionName because of
                    // the null-conditional access, not an exception.
                    x.PositionName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? PositionList.FirstOrDefault(c => c.PositionCode == x.UserCodeNavigation.EmployeeCodeNavigation.PositionCode)?.ArabicName : PositionList.FirstOrDefault(c => c.PositionCode == x.UserCodeNavigation.EmployeeCodeNavigation.PositionCode)?.Name;
                }
                // Builds "UserName - display name". A flag value of 1, or a user with no linked
                // employee, uses the security user's own name; any other flag value uses the
                // employee's name. For example, flag 0 with a linked employee whose Name is "Sami"
                // gives "jdoe - Sami".
                x.UserName = x.UserCodeNavigation.UserName + " - " + (ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic
             ? (displayUserName == 1 || x.UserCodeNavigation.EmployeeCodeNavigation == null ? x.UserCodeNavigation.Arabic_Name : x.UserCodeNavigation.EmployeeCodeNavigation.Arabic_Name)
             : (displayUserName == 1 || x.UserCodeNavigation.EmployeeCodeNavigation == null ? x.UserCodeNavigation.Name : x.UserCodeNavigation.EmployeeCodeNavigation.Name));


                // Every row gets the same requester label, made of the employee code, " _ " and
                // the localized name read before the loop.
                x.EmployeeName = employeeCode + " _ " + employeeName;

                // The numeric status id is copied for client-side checks, and ApprovalName carries
                // the localized status text.
                x.RequestStatusId = (int)x.WfRequestStatus.RequestStatusId;
                x.ApprovalName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? x.WfRequestStatus.RequestStatusName : x.WfRequestStatus.RequestStatusNameEn;
            });
            if (result == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            return resultDto;
        }

        /// <summary>
        /// Same pipeline as the loan version, applied to promotion signatures. Here the DTOs are
        /// mapped before the requester data is read, and the requester comes from
        /// WfPromotionRequestCodeNavgation on the first row.
        /// </summary>
        public async Task<List<PromotionRequestSignatureDto>> GetPromotionRequestSignatures(long id)
        {
            var result = _unitOfWork.PromotionRequestSignaturRepo.GetPromotionRequestSignature(id);
            var isAzureWorked = _unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey("WFWorkedAzure");
            bool _isAzureWorked = Convert.ToBoolean(isAzureWorked);
            // Reads the display flag for the promotion request type. It gives 0 when the type has
            // no row.
            var displayUserName = DapperDataLayer.Query<byte>(ApplicationContext.ConnectionManager.BranchConnectionString, string.Format("SELECT DisplayUserName " +
             " FROM WF_RequestType WHERE RequestTypeId={0}", (int)RequestType.PromotionRequest)).FirstOrDefault();
            var resultDto = _mapper.Map<List<PromotionRequestSignatureDto>>(result);
            var PositionList = _unitOfWork.WfCommenRepo.GetAllPositions();
            // Only the first row's requester code is used, and it is applied to every DTO in the
            // loop.
            var employeeCode = result.Select(p => p.WfPromotionRequestCodeNavgation.EmployeeCode).FirstOrDefault();
            var employeeName = result.Select(p => ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? p.WfPromotionRequestCodeNavgation.EmployeesCodeNavgation.ArabicName : p.WfPromotionRequestCodeNavgation.EmployeesCodeNavgation.Name).FirstOrDefault();

            await resultDto.ForEachAsync(async x =>
            {
                // imagePath is declared for each row, so a row without a linked employee, or one
                // handled on the Azure path, ends with an empty ImagePath rather than an older
                // value.
                string imagePath = string.Empty;
                if (x.SecurityUserCodeNavgation.EmployeeCodeNavigation != null)
                {

                    var employeeId = !String.IsNullOrEmpty(x.SecurityUserCodeNavgation.EmployeeCodeNavigation.EmployeeGuide) ? x.SecurityUserCodeNavgation.EmployeeCodeNavigation.EmployeeGuide : x.SecurityUserCodeNavgation.EmployeeCode.ToString();

                    // On the Azure branch GetImagePathUser is never called, so imagePath stays
                    // empty for this row.
                    x.SecurityUserCodeNavgation.UserImage = _isAzureWorked ? await GetImagesUserAzure(x.SecurityUserCodeNavgation.EmployeeCode.ToString()) : GetImagePathUser(employeeId.ToString(), x.SecurityUserCodeNavgation.EmployeeCodeNavigation.Sex, out imagePath);
                    x.PositionName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? PositionList.FirstOrDefault(c => c.PositionCode == x.SecurityUserCodeNavgation.EmployeeCodeNavigation.PositionCode)?.ArabicName : PositionList.FirstOrDefault(c => c.PositionCode == x.SecurityUserCodeNavgation.EmployeeCodeNavigation.PositionCode)?.Name;


                }
                // Same label rule as the loan method: a flag of 1, or no linked employee, uses the
                // security user's own name; otherwise the employee's name is used.
                x.UserName = x.SecurityUserCodeNavgation.UserName + " - " + (ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic
              ? (displayUserName == 1 || x.SecurityUserCodeNavgation.EmployeeCodeNavigation == null ? x.SecurityUserCodeNavgation.Arabic_Name : x.SecurityUserCodeNavgation.EmployeeCodeNavigation.Arabic_Name)
              : (displayUserName == 1 || x.SecurityUserCodeNavgation.EmployeeCodeNavigation == null ? x.SecurityUserCodeNavgation.Name : x.SecurityUserCodeNavgation.EmployeeCodeNavigation.Name));


                x.EmployeeName = employeeCode + " _ " + employeeName;

                // Status id and localized status text come from WFRequestStatusCodeNavgation,
                // which must be loaded for every row.
                x.RequestStatusId = (int)x.WFRequestStatusCodeNavgation.RequestStatusId;
                x.ApprovalName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? x.WFRequestStatusCodeNavgation.RequestStatusName : x.WFRequestStatusCodeNavgation.RequestStatusNameEn;
                // Assigned after the status fields so that every row, with or without a linked
                // employee, gets a defined ImagePath.
                x.ImagePath = imagePath;
            });
            if (result == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            return resultDto;
        }

        /// <summary>
        /// Same pipeline for new employees requests, but no requester label is set, so EmployeeName
        /// keeps its mapped value.
        /// </summary>
        public async Task<List<NewEmployeesRequestSignatureDto>> GetNewEmployeesRequestSignature(long id)
        {
            var result = _unitOfWork.NewEmployeesRequestSignatureRepo.GetNewEmployeesRequestSignature(id);
            var isAzureWorked = _unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey("WFWorkedAzure");
            bool _isAzureWorked = Convert.ToBoolean(isAzureWorked);
            // This query passes the literal request type id 14 instead of an enum member. Changing
            // the type ids in the database requires updating this value by hand.
            var displayUserName = DapperDataLayer.Query<byte>(ApplicationContext.ConnectionManager.BranchConnectionString, string.Format("SELECT DisplayUserName " +
            " FROM WF_RequestType WHERE RequestTypeId={0}", 14)).FirstOrDefault();
            var resultDto = _mapper.Map<List<NewEmployeesRequestSignatureDto>>(result);
            var PositionList = _unitOfWork.WfCommenRepo.GetAllPositions();
            // The navigation here is SecurityUserCodeNavigations, plural, and the loop assumes it
            // is never null.
            await resultDto.ForEachAsync(async x =>
            {
                string imagePath = string.Empty;
                if (x.SecurityUserCodeNavigations.EmployeeCodeNavigation != null)
                {

                    var employeeId = !String.IsNullOrEmpty(x.SecurityUserCodeNavigations.EmployeeCodeNavigation.EmployeeGuide) ? x.SecurityUserCodeNavigations.EmployeeCodeNavigation.EmployeeGuide : x.SecurityUserCodeNavigations.EmployeeCode.ToString();

                    x.SecurityUserCodeNavigations.UserImage = _isAzureWorked ? await GetImagesUserAzure(x.SecurityUserCodeNavigations.EmployeeCode.ToString()) : GetImagePathUser(employeeId.ToString(), x.SecurityUserCodeNavigations.EmployeeCodeNavigation.Sex, out imagePath);
                    x.PositionName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? PositionList.FirstOrDefault(c => c.PositionCode == x.SecurityUserCodeNavigations.EmployeeCodeNavigation.PositionCode)?.ArabicName : PositionList.FirstOrDefault(c => c.PositionCode == x.SecurityUserCodeNavigations.EmployeeCodeNavigation.PositionCode)?.Name;

                }
                // Label rule as above: a flag of 1, or no linked employee, uses the user's own
                // Name or Arabic_Name.
                x.UserName = x.SecurityUserCodeNavigations.UserName + " - " + (ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic
              ? (displayUserName == 1 || x.SecurityUserCodeNavigations.EmployeeCodeNavigation == null ? x.SecurityUserCodeNavigations.Arabic_Name : x.SecurityUserCodeNavigations.EmployeeCodeNavigation.Arabic_Name)
              : (displayUserName == 1 || x.SecurityUserCodeNavigations.EmployeeCodeNavigation == null ? x.SecurityUserCodeNavigations.Name : x.SecurityUserCodeNavigations.EmployeeCodeNavigation.Name));

                // Status values come from RequestStatusCodeNavigations, which the repository must
                // load.
                x.RequestStatusId = (int)x.RequestStatusCodeNavigations.RequestStatusId;
                x.ApprovalName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? x.RequestStatusCodeNavigations.RequestStatusName : x.RequestStatusCodeNavigations.RequestStatusNameEn;
                x.ImagePath = imagePath;
            });
            if (result == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            return resultDto;
        }

        /// <summary>
        /// Same pipeline for casual request signatures. The signer comes from SecurityUser and the
        /// status from WF_RequestStatus, and no requester label is set.
        /// </summary>
        public async Task<List<CasualRequestSignatureDto>> GetCasualRequestSignature(long id)
        {
            var result = _unitOfWork.CasualRequestSignatureRepo.GetCasualRequestSignature(id);
            var isAzureWorked = _unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey("WFWorkedAzure");
            bool _isAzureWorked = Convert.ToBoolean(isAzureWorked);
            var displayUserName = DapperDataLayer.Query<byte>(ApplicationContext.ConnectionManager.BranchConnectionString, string.Format("SELECT DisplayUserName " +
            " FROM WF_RequestType WHERE RequestTypeId={0}", (int)RequestType.CasualRequest)).FirstOrDefault();
            var resultDto = _mapper.Map<List<CasualRequestSignatureDto>>(result);
            var PositionList = _unitOfWork.WfCommenRepo.GetAllPositions();
            await resultDto.ForEachAsync(async x =>
            {
                string imagePath = string.Empty;
                // Only users linked to an employee get an image, an image path and a position
                // name.
                if (x.SecurityUser.EmployeeCodeNavigation != null)
                {

                    var employeeId = !String.IsNullOrEmpty(x.SecurityUser.EmployeeCodeNavigation.EmployeeGuide) ? x.SecurityUser.EmployeeCodeNavigation.EmployeeGuide : x.SecurityUser.EmployeeCode.ToString();

                    x.SecurityUser.UserImage = _isAzureWorked ? await GetImagesUserAzure(x.SecurityUser.EmployeeCode.ToString()) : GetImagePathUser(employeeId.ToString(), x.SecurityUser.EmployeeCodeNavigation.Sex, out imagePath);
                    x.PositionName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? PositionList.FirstOrDefault(c => c.PositionCode == x.SecurityUser.EmployeeCodeNavigation.PositionCode)?.ArabicName : PositionList.FirstOrDefault(c => c.PositionCode == x.SecurityUser.EmployeeCodeNavigation.PositionCode)?.Name;

                }
                // Label rule as above: a flag of 1, or no linked employee, uses the user's own
                // name.
                x.UserName = x.SecurityUser.UserName + " - " + (ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic
              ? (displayUserName == 1 || x.SecurityUser.EmployeeCodeNavigation == null ? x.SecurityUser.Arabic_Name : x.SecurityUser.EmployeeCodeNavigation.Arabic_Name)
              : (displayUserName == 1 || x.SecurityUser.EmployeeCodeNavigation == null ? x.SecurityUser.Name : x.SecurityUser.EmployeeCodeNavigation.Name));

                x.RequestStatusId = (int)x.WF_RequestStatus.RequestStatusId;
                x.ApprovalName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? x.WF_RequestStatus.RequestStatusName : x.WF_RequestStatus.RequestStatusNameEn;
                // Empty unless the local image path branch ran for this row.
                x.ImagePath = imagePath;
            });
            if (result == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            return resultDto;
        }
        /// <summary>
        /// A synchronous variant for new hire requests that takes an int id. It builds each DTO
        /// field by field and does not read the Azure parameter.
        /// </summary>
        public List<NewHireRequestSignatureDto> GetNewHireRequestSignature(int id)
        {

            var signatures = _unitOfWork.NewHireRequestSignatureRepo.GetNewHireRequestSignatures(id);
            var displayUserName = DapperDataLayer.Query<byte>(ApplicationContext.ConnectionManager.BranchConnectionString, string.Format("SELECT DisplayUserName " +
                                " FROM WF_RequestType WHERE RequestTypeId={0}", (int)RequestType.NewHireRequest)).FirstOrDefault();
            // The position list is loaded once and reused for each signature when PositionName is
            // set.
            var PositionList = _unitOfWork.WfCommenRepo.GetAllPositions();
            /*for languages no need new query */
            var result = signatures.Select(p =>
            {
                string imagePath = string.Empty;
                // Here the image step only needs imagePath: the return value of GetImagePathUser
                // is discarded, and no UserImage is set on the DTO.
                if (p.UserCodeNavigation.EmployeeCodeNavigation != null)
                {
                    // Same key rule as the other methods, with the condition reversed: an empty
                    // guide falls back to the employee code string.
                    var employeeId = String.IsNullOrEmpty(p.UserCodeNavigation.EmployeeCodeNavigation.EmployeeGuide) ? p.UserCodeNavigation.EmployeeCode.ToString() : p.UserCodeNavigation.EmployeeCodeNavigation.EmployeeGuide;
                    GetImagePathUser(employeeId.ToString(), p.UserCodeNavigation.EmployeeCodeNavigation.Sex, out imagePath);
                }
                // The name rule is written the other way round. The employee's ArabicName or Name
                // is used only when the flag is exactly 0 and an employee is linked; any other
                // flag value uses the security user's name. For example, flag 2 gives the employee
                // name in the other methods but the user name here.
                return new NewHireRequestSignatureDto()
                {
                    UserName = p.UserCodeNavigation.UserName + " - " + (ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic
                            ? (displayUserName == 0 && p.UserCodeNavigation.EmployeeCodeNavigation != null ? p.UserCodeNavigation.EmployeeCodeNavigation.ArabicName : p.UserCodeNavigation.Arabic_Name)
                            : (displayUserName == 0 && p.UserCodeNavigation.EmployeeCodeNavigation != null ? p.UserCodeNavigation.EmployeeCodeNavigation.Name : p.UserCodeNavigation.Name))


                    ,
                    ApprovalName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? p.ApprovedNavigation.RequestStatusName : p.ApprovedNavigation.RequestStatusNameEn
                    ,
                    SignatureDate = p.SignatureDate
                    ,
                    SignatureDateHijri = p.SignatureDateHijri
                                ,
                    SignatureTime = p.SignatureTime
                    ,
                    SignatureComment = p.SignatureComment
                    ,
                    SignatureCommentInverse = p.SignatureCommentInverse
                    ,
                    NewHireRequestSignatureCode = p.NewHireRequestSignatureCode
                    ,
                    RequestStatusId = (int)p.ApprovedNavigation.RequestStatusId,
                    PositionName = p.UserCodeNavigation.EmployeeCodeNavigation != null ? ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? PositionList.FirstOrDefault(c => c.PositionCode == p.UserCodeNavigation.EmployeeCodeNavigation.PositionCode)?.ArabicName : PositionList.FirstOrDefault(c => c.PositionCode == p.UserCodeNavigation.EmployeeCodeNavigation.PositionCode)?.Name : string.Empty,
                    ImagePath = imagePath

                };
            }).ToList();
            if (result == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            // One DTO per signature row, in the order the repository returned them.
            return result;

        }
    }
}
