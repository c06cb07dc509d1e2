using AutoMapper;
using BLL.Workflow.Helper;
using DAL.Workflow;
using DAL.Workflow.Entities;
using DAL.Workflow.IRepositories;
using Models.Workflow;
using Models.Workflow.General;
using System;
using System.Collections.Generic;

namespace BLL.Workflow.AppServices
{
    /// <summary>
    /// Signing of the requests whose signatures of TSignature the auto-approval job signs when
    /// overdue: each request type names its repository and what follows a stored decision.
    /// </summary>
    public abstract class AutoApprovedSignatureAppService<TSignature> : WFCommonRequestFunctions where TSignature : class, ISignatureStep
    {
        private readonly IUnitOfWork _unitOfWork;

        protected AutoApprovedSignatureAppService(IUnitOfWork unitOfWork, IMapper mapper, IRazorTemplateEngine razorTemplateEngine)
            : base(unitOfWork, mapper, razorTemplateEngine)
        {
            _unitOfWork = unitOfWork;
        }

        protected abstract ISignatureRepo<TSignature> SignatureRepo { get; }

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
                    var entity = SignatureRepo.GetSignatureById(signatureId);
                    LogData = HeaderData.CreateAutoApproveRequestLogData(entity.UserCode, (int)AppActions.AutoApproveSignature);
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
        /// Stores the decision, moves the chain on and commits, then hands on to SignatureSaved
        /// with the next signer's user code, 0 when none is pending.
        /// </summary>
        private void SaveSignature(TSignature entity)
        {
            _unitOfWork.LogData = LogData;
            ValidateSignatureTurn(entity.Turn);
            entity.SignatureTime = entity.SignatureDate.GetValueOrDefault().ToString("HH:mm:ss");
            entity.SignatureDateHijri = DateUtilities.ConvertDateToHijri(entity.SignatureDate.GetValueOrDefault());
            entity.Turn = 1;
            var nextUser = SignatureRepo.SaveSignature(entity, out _);
            _unitOfWork.Commit();

            SignatureSaved(entity, nextUser);
        }

        /// <summary>
        /// What follows a stored decision: payroll sync where the request type has it, and the
        /// decision mail (MailSignatureDecision).
        /// </summary>
        protected abstract void SignatureSaved(TSignature entity, int nextUser);

        /// <summary>
        /// Mails the decision and the next signer; a mail that fails does not undo the signature.
        /// </summary>
        protected void MailSignatureDecision(SignatureMailDto mailDto, DateTime requestDate)
        {
            try
            {
                SendSignatureDecisionMail(mailDto, requestDate);
            }
            catch (Exception)
            {
            }
        }
    }
}
