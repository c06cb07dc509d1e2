using AutoMapper;
using BLL.Workflow._IAppServices.AdministrativeRequests;
using BLL.Workflow.Helper;
using DAL.Workflow;
using DAL.Workflow.Entities.AdministrativeRequests;
using Models.Workflow;
using Models.Workflow.General;
using Models.Workflow.Resource;
using System;
using System.Collections.Generic;

namespace BLL.Workflow.AppServices.AdministrativeRequests
{
    /// <summary>
    /// Signing of the disclaimer (clearance) that a resignation opens: the auto-approval job signs
    /// overdue disclaimer signatures through it.
    /// </summary>
    public class DisclaimerSignaturesAppService : WFCommonRequestFunctions, IDisclaimerSignaturesAppService
    {
        private readonly IUnitOfWork _unitOfWork;

        public DisclaimerSignaturesAppService(IUnitOfWork unitOfWork, IMapper mapper, IRazorTemplateEngine razorTemplateEngine)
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
                    var entity = _unitOfWork.DisclaimerRequestSignatureRepo.GetSignatureById(signatureId);
                    LogData = HeaderData.CreateAutoApproveRequestLogData(entity.UserId, 721);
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
        /// Stores the decision, moves the disclaimer's chain on and commits, then mails the
        /// decision and the next signer. The disclaimer keeps no decision of its own, so the mail
        /// goes to the employee and creator of the request it belongs to.
        /// </summary>
        private int SaveSignature(DisclaimerRequestSignature entity)
        {
            _unitOfWork.LogData = LogData;
            ValidateSignatureTurn(entity.Turn);
            entity.SignatureTime = entity.SignatureDate.GetValueOrDefault().ToString("HH:mm:ss");
            entity.SignatureDateHijri = DateUtilities.ConvertDateToHijri(entity.SignatureDate.GetValueOrDefault());
            entity.Turn = 1;
            var nextUser = _unitOfWork.DisclaimerRequestSignatureRepo.SaveSignature(entity, out _);
            _unitOfWork.Commit();

            // Disclaimers are opened by resignations.
            var resignation = entity.RequestTypeId == (int)RequestType.Resignation
                ? _unitOfWork.ResignationRequestRepo.GetById(entity.RequestCode)
                : null;
            try
            {
                SendSignatureDecisionMail(new SignatureMailDto
                {
                    EmployeeId = resignation?.EmployeeCode,
                    RequestCreatedBy = resignation?.CreatedBy ?? 0,
                    NextUserTrackCode = nextUser,
                    UserId = entity.UserId,
                    RequestId = entity.RequestCode,
                    RequestTypeId = (int)CoreEnums.WorkflowRequests.DisclaimerOfSalary,
                    TrackCode = resignation?.DisclaimerTrackCode ?? 0,
                    Approved = entity.Approved,
                    SignatureComment = entity.SignatureComment
                }, entity.CreationDate);
            }
            catch (Exception)
            {
            }
            return nextUser;
        }
    }
}
