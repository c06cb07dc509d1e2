using AutoMapper;
using BLL.Workflow._IAppServices.AttendanceRequests;
using BLL.Workflow.Helper;
using DAL.Workflow;
using DAL.Workflow.Entities.AttendanceRequests;
using DAL.Workflow.Models;
using Models.Workflow;
using Models.Workflow.General;
using Models.Workflow.Resource;
using System;
using System.Collections.Generic;

namespace BLL.Workflow.AppServices.AttendanceRequests
{
    /// <summary>
    /// Signing of combined vacation requests: the auto-approval job signs overdue signatures through it.
    /// </summary>
    public class CombinedVacationsRequestSignatureAppService : WFCommonRequestFunctions, ICombinedVacationsRequestSignatureAppService
    {
        private readonly IUnitOfWork _unitOfWork;

        public CombinedVacationsRequestSignatureAppService(IUnitOfWork unitOfWork, IMapper mapper, IRazorTemplateEngine razorTemplateEngine)
            : base(unitOfWork, mapper, razorTemplateEngine)
        {
            _unitOfWork = unitOfWork;
        }

        /// <summary>
        /// Signs each listed signature with the given decision in its own signer's name. Each runs
        /// on its own, so one that fails (not at its turn, say) does not stop the rest.
        /// </summary>
        public void AutoApprovedSignature(List<long> signatureIdz, RequestSignature signature)
        {
            foreach (var signatureId in signatureIdz)
            {
                try
                {
                    var entity = _unitOfWork.CombinedVacationsRequestSignatureRepo.GetSignatureById(signatureId);
                    LogData = HeaderData.CreateAutoApproveRequestLogData(entity.UserCode, 721);
                    entity.SignatureDate = signature.SignatureDate;
                    entity.Approved = signature.Approved;
                    entity.SignatureComment = signature.SignatureComment;
                    SaveSignature(entity);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Stores the decision, moves the chain on and commits; an approved request is synced with
        /// payroll; then mails the decision and the next signer. Returns the next signer's user
        /// code, 0 when none is pending.
        /// </summary>
        private int SaveSignature(CombinedVacationRequestSignature entity)
        {
            _unitOfWork.LogData = LogData;
            ValidateSignatureTurn(entity.Turn);
            entity.SignatureTime = entity.SignatureDate.GetValueOrDefault().ToString("HH:mm:ss");
            entity.SignatureDateHijri = DateUtilities.ConvertDateToHijri(entity.SignatureDate.GetValueOrDefault());
            entity.Turn = 1;
            var nextUser = _unitOfWork.CombinedVacationsRequestSignatureRepo.SaveSignature(entity, out _);
            _unitOfWork.Commit();

            var request = entity.VacationRequestCodeNavigation;
            // An approved request goes on to payroll, as the other attendance and financial
            // requests do.
            if (request.DepartmentApproval == 1)
            {
                SyncWithPayRollRepo(new RequestsSignatureModel
                {
                    MainType = 0,
                    RequestCode = request.CombinedVacationRequestId,
                    RequestTypeCode = (int)CoreEnums.WorkflowRequests.CombinedVacationRequest
                });
            }
            try
            {
                SendSignatureDecisionMail(new SignatureMailDto
                {
                    EmployeeId = request.EmployeeId,
                    RequestCreatedBy = request.CreatedBy,
                    NextUserTrackCode = nextUser,
                    UserId = entity.UserCode,
                    RequestId = request.CombinedVacationRequestId,
                    RequestTypeId = (int)CoreEnums.WorkflowRequests.CombinedVacationRequest,
                    TrackCode = request.TrackCode,
                    Approved = entity.Approved,
                    DepartmentApproval = request.DepartmentApproval,
                    SignatureComment = entity.SignatureComment
                }, request.CreationDate);
            }
            catch (Exception)
            {
            }
            return nextUser;
        }
    }
}
