using AutoMapper;
using BLL.Workflow._IAppServices.AdministrativeRequests;
using BLL.Workflow.Helper;
using DAL.Workflow;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.Models;
using Models.Workflow;
using Models.Workflow.General;
using Models.Workflow.Resource;
using System;
using System.Collections.Generic;

namespace BLL.Workflow.AppServices.AdministrativeRequests
{
    /// <summary>
    /// Signing of air ticket requests: the auto-approval job signs overdue signatures through it.
    /// </summary>
    public class AirTicketRequestSignaturesAppService : WFCommonRequestFunctions, IAirTicketRequestSignaturesAppService
    {
        private readonly IUnitOfWork _unitOfWork;

        public AirTicketRequestSignaturesAppService(IUnitOfWork unitOfWork, IMapper mapper, IRazorTemplateEngine razorTemplateEngine)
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
                    var entity = _unitOfWork.AirTicketRequestSignatureRepo.GetSignatureById(signatureId);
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
        /// Stores the decision, moves the chain on and commits, then mails the decision and the
        /// next signer. Returns the next signer's user code, 0 when none is pending.
        /// </summary>
        private int SaveSignature(WF_AirTicketRequestSignature entity)
        {
            _unitOfWork.LogData = LogData;
            ValidateSignatureTurn(entity.Turn);
            entity.SignatureTime = entity.SignatureDate.GetValueOrDefault().ToString("HH:mm:ss");
            entity.SignatureDateHijri = DateUtilities.ConvertDateToHijri(entity.SignatureDate.GetValueOrDefault());
            entity.Turn = 1;
            var nextUser = _unitOfWork.AirTicketRequestSignatureRepo.SaveSignature(entity, out _);
            _unitOfWork.Commit();

            var request = entity.AirTicketRequestCodeNavigation;
            try
            {
                SendSignatureDecisionMail(new SignatureMailDto
                {
                    EmployeeId = request.EmployeeCode,
                    RequestCreatedBy = request.CreatedBy,
                    NextUserTrackCode = nextUser,
                    UserId = entity.UserCode,
                    RequestId = request.AirTicketRequestCode,
                    RequestTypeId = (int)CoreEnums.WorkflowRequests.AirTicket,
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
